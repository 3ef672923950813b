/*
 * Moves local Y between -12 and 0 along sin(2t), so it never rises above its rest height.
 */
using UnityEngine;

public class SpineTrapControl : MonoBehaviour {

	Vector3 initLoc;//初始位置

	Transform tr;

	void Awake()
	{
		tr = transform;
	}
	
	void Update(){
		tr.localPosition  = Vector3.up * ( Mathf.Sin(Time.time*2) * 6 - 6);  //确保是在地面上
	}
		
	void Active()
	{
		
	}
}
