/*
 * On entry, skips a player who is dead, invincible or has downLastTime above zero. Otherwise it
 * calls OnHurt while armor remains, else Dead(true).
 */
using UnityEngine;

public class Trap02Trigger : MonoBehaviour {

	void OnTriggerEnter()
	{
		if(Player.self.m_playerState == PlayerState.dead)return;
		if(   Player.self.downLastTime >0 || Player.self.invincibleLastTime > 0) //如果是在起身中和无敌中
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
