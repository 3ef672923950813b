/*
 * One-shot pickup that starts the player's invincible mode and plays the skill sound found in
 * Awake. It then deactivates itself.
 */
using UnityEngine;

public class InvincibleTrigger : MonoBehaviour {

	AudioSource skillAudio;
	
	void Awake(){
		skillAudio = GameObject.Find("Music/trigger skill").GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter(){
		
		Player.self.activeInvincibleMode();
		
		skillAudio.Play();
		
		gameObject.SetActive(false);
	}
}
