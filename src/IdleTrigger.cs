using UnityEngine;

public class IdleTrigger : MonoBehaviour {
    public Transform standPoint;

	void Start () {
	
	}

   /// <summary>
   /// On trigger entry, sends Active to the components on the parent's GameObject.
   /// </summary>
   void OnTriggerEnter()
    {
        transform.parent.SendMessage("Active");
    }
}
