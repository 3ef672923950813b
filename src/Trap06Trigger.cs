/*
 * Entry calls Dead(true) unless the player is dead or invincible, with no armor check.
 */
using UnityEngine;

public class Trap06Trigger : MonoBehaviour
{

	void OnTriggerEnter ()
	{
		if (Player.self.m_playerState == PlayerState.dead
			|| Player.self.invincibleLastTime > 0) //如果是在无敌中
		{
			return;
		}
         Player.self.Dead (true);
	}
}
