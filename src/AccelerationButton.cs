/*
 * Detects a quick single-finger tap. A press records the position and time, a release within 0.2
 * seconds starts a one-second cooldown, and Update cancels the tap if the finger moves over 10
 * pixels or a second touch appears.
 */
using UnityEngine;

public class AccelerationButton : MonoBehaviour {
	private Vector2 pressPosition;
	private float pressTime;
	private float attackInterval;

	private void OnPress(bool isPress){
		if(attackInterval>0){
			return;
		}
		if(isPress && Input.touchCount==1){
			pressPosition = Input.touches[0].position;
			pressTime = Time.realtimeSinceStartup;
		}else{
			if(pressTime+0.2f>Time.realtimeSinceStartup){
				pressTime = -1;
				attackInterval = 1;
			}
		}
	}
	private void Update () {
			attackInterval -= Time.deltaTime;
			if(pressTime+0.2f>Time.realtimeSinceStartup){
				if(Input.touchCount==1 && Vector2.Distance(pressPosition,Input.touches[0].position)>10 ||Input.touchCount>1){
					pressTime = -1;
			}
		}else if(pressTime>0){
			pressPosition = Vector2.zero;
			pressTime = -1;
		}
	}
}
