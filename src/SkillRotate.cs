/*
 * Spins about its own forward axis at a speed drawn again between 0.3 and 0.7 each time the object
 * is enabled.
 */
using UnityEngine;

public class SkillRotate : MonoBehaviour {

	float rotSpeed;
	Transform tr;
	
	void Awake(){
		tr = transform;
	}
	
	void Update () {
		tr.RotateAround(transform.forward, Time.deltaTime*rotSpeed);
	}
	
	void OnEnable () {
		rotSpeed = Random.Range(.3f,.7f);
	}
}
