/*
 * An empty behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class ChildPanelUtil : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
