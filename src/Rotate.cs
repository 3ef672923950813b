/*
 * Spins about the local up axis at a speed drawn again between 4 and 6 each time the object is
 * enabled.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	float rotSpeed;
	Transform tr;
	
	void Awake(){
		tr = transform;
	}
	
	void Update () {
		tr.RotateAroundLocal(Vector3.up, Time.deltaTime*rotSpeed);
	}
	
	void OnEnable () {
		rotSpeed = Random.Range(4f,6f);
	}
}
