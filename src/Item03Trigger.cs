/*
 * Magnet pickup that starts magnet mode, then hides itself one frame later.
 */
using UnityEngine;
using System.Collections;

public class Item03Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
		Player.self.activeMagnetMode();
		
		StartCoroutine(HideMe());
	}
	
	IEnumerator HideMe(){
		yield return 1;
		
		gameObject.SetActive(false);
	}
}
