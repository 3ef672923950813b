/*
 * Rocks the local Z rotation between -20 and 20 degrees, following the sine of game time.
 */
using UnityEngine;

public class RoundStoneControl : MonoBehaviour {
	
	Transform tr;
	bool actived = true;
	
	void Awake()
	{
		tr = transform;
	}

	void Start () {
		
	}

	void Update () {
		if(!actived)return;
		tr.localRotation = Quaternion.Euler(0, 0, 20*Mathf.Sin(Time.time));
	}
}
