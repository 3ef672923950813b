/*
 * Entry does nothing to a dead or invincible player. Otherwise it calls OnHurt if armor is left,
 * else Dead(true).
 */
using UnityEngine;

public class Trap04Trigger : MonoBehaviour {

	void OnTriggerEnter()
	{
				if (Player.self.m_playerState == PlayerState.dead
			|| Player.self.invincibleLastTime > 0) {//如果是在无敌中
						return;
				}
		
				if (Player.self.attribute.Armor > 0) {
						Player.self.OnHurt ();
				} else {
			Player.self.Dead(true);
		}
	}
}
