/*
 * Each time this object is enabled, sets reStretch on its UIAnchor.
 */
using UnityEngine;

public class AnchorOnEnable : MonoBehaviour {
	void OnEnable(){
		GetComponent<UIAnchor>().reStretch = true;
	}
}
