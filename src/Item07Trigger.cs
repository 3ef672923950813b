/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item07Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
