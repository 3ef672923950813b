/*
 * Until its trigger is entered, the monster plays its idle clip. After that it plays the run clip
 * and each frame moves toward the player at 1 unit per second, facing them. While the player is
 * dead, the monster is hidden.
 */
using UnityEngine;

public class Trap12Movement : MonoBehaviour {

	public Animation ani;
	public Transform monster;
	
	bool actived;// for animation
	
	void Update()
	{
		if(Player.self.m_playerState == PlayerState.dead)
		{  //走过去吓人的时候检测是否死亡
			monster.gameObject.SetActive(false);
			return;
		}
			
		if(!actived)return;
		
		monster.position = Vector3.MoveTowards(monster.position, Player.self.transform.position, Time.deltaTime);
		monster.LookAt(Player.self.transform.position);
	}
	
	void OnEnable()
	{
		actived = false;  
		ani.Play("chr_monster_idle");
	}
	
	void OnTriggerEnter()
	{
		actived = true;
		ani.Play("chr_monster_run");
	}
}
