/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item11Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
