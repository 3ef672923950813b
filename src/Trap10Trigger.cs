/*
 * Ignores a player who is dead, invincible or jumping. Otherwise calls OnHurt while armor remains,
 * else Dead(true).
 */
using UnityEngine;

public class Trap10Trigger : MonoBehaviour {
	
		
		void OnTriggerEnter()
		{
				if(Player.self.m_playerState == PlayerState.dead)return;
				if(Player.self.invincibleLastTime > 0 || Player.self.doingJump)return;
				if(Player.self.attribute.Armor>0)
				{
						Player.self.OnHurt();
				}else
				{		
						Player.self.Dead(true);
				}
		}
}
