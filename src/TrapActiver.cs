/*
 * Trigger entry sends the Active message to the components on trapObject.
 */
using UnityEngine;

public class TrapActiver : MonoBehaviour {
	
	public GameObject trapObject;

	void OnTriggerEnter()
	{
		trapObject.SendMessage("Active");
	}
}
