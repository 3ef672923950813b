/*
 * Coin pickup that adds amount to the player's CurCoin, plays the crystal sound and hides itself.
 * Its Update also hides it as soon as the player is dead.
 */
using UnityEngine;

public class Item01Trigger : MonoBehaviour {

	AudioSource coinSound;
	
	public int amount = 1;

	
	void Awake(){
		coinSound = GameObject.Find("/Music/eat_crystal").GetComponent<AudioSource>();
	}
	
	void Update () {
		if(Player.self.m_playerState == PlayerState.dead){
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(){
		
		Player.self.attribute.CurCoin += amount;
		
		coinSound.Play();
		
		gameObject.SetActive(false);
	}
}
