/*
 * Entry calls Dead(true) unless the player is dead, invincible or has downLastTime above zero.
 * Armor is not checked.
 */
using UnityEngine;

public class Trap09Trigger : MonoBehaviour
{
		
		void OnTriggerEnter ()
		{
				if (Player.self.m_playerState == PlayerState.dead) {
						return;
				}
				if (Player.self.invincibleLastTime > 0 || Player.self.downLastTime>0) {//如果是在无敌中或起身中
						return;
				}
				Player.self.Dead (true);
		}
}
