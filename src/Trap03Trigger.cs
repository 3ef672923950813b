/*
 * Unless the player is dead or invincible, entry calls OnHurt while armor remains, otherwise
 * Dead(true).
 */
using UnityEngine;

public class Trap03Trigger : MonoBehaviour {

	void OnTriggerEnter()
	{
		if(Player.self.m_playerState == PlayerState.dead)return;
		if(Player.self.invincibleLastTime > 0) //如果是在无敌中
		{
			return ;
		}
		
		if(Player.self.attribute.Armor>0)
		{
			Player.self.OnHurt();
		}else
		{
			Player.self.Dead(true);
		}
	}
}
