/*
 * On contact, kills the player unless already dead, accelerating, or mid-jump.
 */
using UnityEngine;

public class JumpTrigger : MonoBehaviour {
	void OnTriggerEnter() {
	    if (Player.self.m_playerState == PlayerState.dead) {
	        return;
	    }
	    if (Player.self.accelerationLastTime > 0 || Player.self.doingJump) {
	        return;
	    }
		Player.self.Dead(true);
	}
}
