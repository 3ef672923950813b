/*
 * After Active, moves the object from start toward end. Enabling puts it back at start, inactive.
 */
using UnityEngine;

public class MoveBoardControl : MonoBehaviour {

	public Transform start;
	public Transform end;

	bool actived = false;//是否激活
	float startTime;
	
	Transform tr;
	
	void Awake()
	{
		tr = transform;
	}
	
	void OnEnable()
	{
		tr.position = start.position;
		actived = false;
	}

	void Update () 
	{
		if(!actived || Time.timeScale == 0)return;

		//通过时间进行移动  //真实时间
		startTime +=  Time.deltaTime/Time.timeScale*0.3f;
		// Dividing by timeScale gives 0.3 progress per real second, so the lerp reaches end after
		// about 3.3 s and then stays clamped there.
		tr.position = Vector3.Lerp(start.position, end.position, startTime);
	}

	void Active()
	{
		actived = true;
		startTime = 0;
	}
}
