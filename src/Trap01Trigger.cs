/*
 * Calls Dead(true) on entry unless the player is dead or invincible, or a high trap meets
 * downLastTime above zero, or a low trap meets a jump. isHigh resets whenever the object is
 * disabled.
 */
using UnityEngine;

public class Trap01Trigger : MonoBehaviour
{

		public bool isHigh = false;
	
		void OnTriggerEnter ()
		{
				if (Player.self.m_playerState == PlayerState.dead)
						return;
				if (Player.self.invincibleLastTime > 0)
						return;
				if (isHigh && Player.self.downLastTime > 0)
						return;
				if (!isHigh && Player.self.doingJump)
						return;
				Player.self.Dead (true);
		}

		void OnDisable ()
		{
				isHigh = false;
		}

		public void SetHigh (bool flag)
		{
				isHigh = flag;
		}

}
