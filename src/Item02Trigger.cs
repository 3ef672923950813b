/*
 * Energy pickup that adds 20 energy, then hides itself one frame later through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Item02Trigger : MonoBehaviour {
	

	void OnTriggerEnter(){
		
		Player.self.attribute.Energy += 20;
		
		StartCoroutine(HideMe());
	}
	
	IEnumerator HideMe(){
		yield return 1;
		gameObject.SetActive(false);
	}

}
