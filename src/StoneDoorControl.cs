/*
 * On enable, zeroes the local position and records that point. Each frame it then offsets the
 * object along its right axis by |sin t| × 35, a cycle every π seconds.
 */
using UnityEngine;

public class StoneDoorControl : MonoBehaviour
{
	Vector3 initLoc;//初始位置

	Transform tr;
	float startTime;
	
	void Awake ()
	{
		tr = transform;
	}

	void OnEnable ()
	{
		tr.localPosition = Vector3.zero;  //预计算前初始化
		initLoc = tr.position;
		startTime = 0;
	}

	void Update ()
	{

		startTime += Time.deltaTime;
		tr.position = initLoc + tr.right* Mathf.Abs(Mathf.Sin (startTime) * 35);

	}
}
