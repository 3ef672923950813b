/*
 * Spins about the local up axis at the rotSpeed value set on the component, scaled by frame time.
 */
using UnityEngine;

public class Rotate1 : MonoBehaviour {
	public float rotSpeed = 1f;

	void Update () {
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime*rotSpeed);
	}
}
