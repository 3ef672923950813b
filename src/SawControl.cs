/*
 * Each frame rotates about the local X axis by 10 times deltaTime, so the turn rate does not
 * depend on frame rate.
 */
using UnityEngine;

public class SawControl : MonoBehaviour
{
	Transform tr;
	bool actived = true;
	Vector3 axis = Vector3.right;
		
	void Awake ()
		{
				tr = transform;
		}
		
	void Update ()
		{
		
				if (!actived)
						return;
				tr.RotateAroundLocal (axis, Time.deltaTime * 10f); //旋转的方向，公转速度
		}
		
	void Active ()
		{
		}
}
