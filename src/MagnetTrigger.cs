/*
 * One-shot pickup that starts magnet mode and plays the skill sound found in Awake. It then
 * deactivates itself.
 */
using UnityEngine;

public class MagnetTrigger : MonoBehaviour {

	AudioSource skillAudio;
	
	void Awake(){
		skillAudio = GameObject.Find("Music/trigger skill").GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter(){
		
		Player.self.activeMagnetMode();
		
		skillAudio.Play();
		
		gameObject.SetActive(false);
	}
}
