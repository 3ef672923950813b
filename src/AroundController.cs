/*
 * Any trigger contact sets the follow camera's target shift to this value.
 */
using UnityEngine;

public class AroundController : MonoBehaviour {
	public float shift = -80;

	private void OnTriggerEnter(){
		smoothfollow.self.targetShift = shift;
	}

}
