/*
 * On entry, ignores a player who is dead, invincible or has downLastTime above zero. Otherwise it
 * calls OnHurt when hurtArmor is set and armor remains, else Dead(true).
 */
using UnityEngine;

public class SlideTrigger : MonoBehaviour
{

		//不会死并且降低护盾
		public bool hurtArmor;

		void OnTriggerEnter ()
		{
				if (Player.self.m_playerState == PlayerState.dead) //死得时候不碰撞
						return;
				if (Player.self.invincibleLastTime > 0 || Player.self.downLastTime > 0)   //无敌和起身时不触发碰撞
						return;
				if (hurtArmor && Player.self.attribute.Armor > 0) {//碰到钉子板刷
						Player.self.OnHurt ();
						return;
				}
				Player.self.Dead (true);
		}
}
