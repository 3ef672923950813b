/*
 * On entry, unless the player is already dead, sets a forward-downward deathForce and calls
 * Dead(false).
 */
using UnityEngine;

public class NaviJumpTrigger : MonoBehaviour {

	void OnTriggerEnter()
	{
				if (Player.self.m_playerState == PlayerState.dead)
						return;
				Player.self.deathForce = transform.forward * 1000 - transform.up * 1500;
		Player.self.Dead (false);
	}
}
