using UnityEngine;

public class SplineAcceleration : MonoBehaviour {
	public float acceleration;
	public bool canJump;

	/// <summary>
	/// Sets the navigation acceleration and the jump permission for whatever spline section
	/// follows.
	/// </summary>
	public void OnTriggerEnter () {
		Player.self.naviAcceleration = acceleration;
		Player.self.naviCanJump = canJump;
	}
}
