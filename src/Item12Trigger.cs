/*
 * The trigger handler is empty, so contact with this object does nothing.
 */
using UnityEngine;

public class Item12Trigger : MonoBehaviour {

	void OnTriggerEnter(){
		
	}
}
