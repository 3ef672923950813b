/*
 * On contact, calls Dead(false) unless the player is already dead.
 */
using UnityEngine;

public class FallTrigger : MonoBehaviour {
	void OnTriggerEnter() {
	    if (Player.self.m_playerState == PlayerState.dead) {
	        return;
	    }
		Player.self.Dead(false);
	}
}
