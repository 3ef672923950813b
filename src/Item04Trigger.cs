/*
 * Starts invincible mode on contact but never hides itself, so contact can trigger it again.
 */
using UnityEngine;

public class Item04Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
		Player.self.activeInvincibleMode();
	}
}
