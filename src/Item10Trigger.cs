/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item10Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
