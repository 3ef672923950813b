/*
 * On contact, kills the player unless already dead or invincible; with hurtArmor set and armor
 * above zero, calls OnHurt instead.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {
    public bool hurtArmor;

	void OnTriggerEnter() {
	    if (Player.self.m_playerState == PlayerState.dead) {
	        return;
	    }
	    if (Player.self.invincibleLastTime > 0) {
	        return;
	    }
	    if (hurtArmor && Player.self.attribute.Armor > 0) {
	        Player.self.OnHurt();
	        return;
	    }
		Player.self.Dead(true);
	}
}
