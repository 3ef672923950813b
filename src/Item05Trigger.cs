/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item05Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
