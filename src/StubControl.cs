/*
 * After Active, swings the local X rotation from 0 to -180 degrees and back at 100 degrees per
 * second. Enabling resets it upright and inactive.
 */
using UnityEngine;

public class StubControl : MonoBehaviour {

	Transform tr;
	bool actived = false;
	float startTime;
	
	void Awake()
	{
		tr = transform;
	}
	void OnEnable()
	{
		actived = false;
		tr.localRotation = Quaternion.identity;
	}

	void Update () 
	{
		if(!actived)return;
		startTime +=  Time.deltaTime*100;   
		tr.localRotation = Quaternion.Euler(- Mathf.PingPong(startTime, 180),0,0);
	}

 public 	void Active()
	{
		actived = true;
		startTime = 0;
	}
}
