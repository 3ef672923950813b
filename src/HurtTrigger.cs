/*
 * Unless the player is dead or invincible, contact calls OnHurt while armor is above zero,
 * otherwise kills.
 */
using UnityEngine;

public class HurtTrigger : MonoBehaviour {
    void OnTriggerEnter() {
        if (Player.self.m_playerState == PlayerState.dead) {
            return;
        }
        if (Player.self.invincibleLastTime > 0) {
            return;
        }
        if (Player.self.attribute.Armor > 0) {
            Player.self.OnHurt();
        } else {
            Player.self.Dead(true);
        }
    }
}
