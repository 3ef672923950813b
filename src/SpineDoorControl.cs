/*
 * Slides along local X between -50 and 50, following the sine of game time.
 */
using UnityEngine;

public class SpineDoorControl : MonoBehaviour {

	Transform tr;

	void Awake()
	{
		tr = transform;
	}

	void Update(){

		tr.localPosition =Vector3.right * Mathf.Sin(Time.time)*50;
	}
}
