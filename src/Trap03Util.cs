/*
 * Init takes a pooled trap and calls Setup(true) on the spline controller. Update then moves the
 * trap along the spline parameter 0→1→0, one round trip per 10 s, until Recycle clears it.
 */
using UnityEngine;

public class Trap03Util : MonoBehaviour {

	public SplineController controller;
	
	GameObject  trap;
	
	float speed = 0.2f;

	public void Init (string _tag) {

			trap = ObjectPool.self.getObject(_tag);
			trap.SetActive(true);
			controller.Setup(true);
		}	
	
	
	void Update ()
	{
		if (trap == null) return;
		trap.transform.position = controller.getPoint (Mathf.PingPong (Time.time * speed, 1));  //ping pong 世界时间*speed,1 从0到1之间做一个往返的运动
	}
	
	public void Recycle () {
		
			if(trap != null)
			{
				ObjectPool.self.addObject(trap);
				trap = null;
			}			
	}
}
