using UnityEngine;

/// <summary>
/// Holds a prefab reference; the Start and Update methods are empty.
/// </summary>
public class UpgradeGrid : MonoBehaviour {
    public GameObject prefab;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
