using UnityEngine;
using System.Collections;

public class Trap12Trigger : MonoBehaviour {

	public Animation ani;
	
	void OnTriggerEnter()
	{
		if(Player.self.m_playerState == PlayerState.dead)return;
		
		if(Player.self.invincibleLastTime > 0)return; //无敌中
		
		// Damage waits for the attack clip; the checks are made again after the wait.
		StartCoroutine(ExecuteAttack());
		
	}
	
	IEnumerator ExecuteAttack(){
		
		ani.Play("chr_monster_attack");
		
		// 0.3 seconds lets the attack animation reach the runner before damage lands.
		yield return new WaitForSeconds(0.3f);
		if(Player.self.m_playerState == PlayerState.dead || Player.self.invincibleLastTime > 0)yield break;
		
		 if(Player.self.attribute.Armor>0)
		{
			Player.self.OnHurt();
		}else
		{		
			Player.self.Dead(true);
		}
	}
}
