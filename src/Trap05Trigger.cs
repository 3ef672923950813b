/*
 * Entry calls Dead(true) unless the player is already dead or invincible; armor is not checked.
 */
using UnityEngine;

public class Trap05Trigger : MonoBehaviour
{

		void OnTriggerEnter ()
		{
				if (Player.self.m_playerState == PlayerState.dead)
						return;
				if (Player.self.invincibleLastTime > 0) //如果是在无敌中
				{
						return;
				}
					Player.self.Dead (true);
		}
}
