/*
 * Re-enables the attached collider every time the object is enabled.
 */
using UnityEngine;

public class RoadTriggerUtil : MonoBehaviour {
    void OnEnable() {
        collider.enabled = true;
    }
}
