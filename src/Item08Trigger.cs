/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item08Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
