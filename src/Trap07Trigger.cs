/*
 * Entry ignores a dead or invincible player. Otherwise a player with armor above zero gets OnHurt,
 * and one without gets Dead(true).
 */
using UnityEngine;

public class Trap07Trigger : MonoBehaviour
{

		void OnTriggerEnter ()
		{
				if (Player.self.m_playerState == PlayerState.dead) {
			return;
		}
				if (Player.self.invincibleLastTime > 0) {//如果是在无敌中
						return;
				}
		
				if (Player.self.attribute.Armor > 0) {
						Player.self.OnHurt ();
				} else {
			Player.self.Dead(true);
		}
		}
}
