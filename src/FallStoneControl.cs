/*
 * Records its own position and the parent's position on enable, eases toward the parent once
 * Active runs, and snaps back on disable.
 */
using UnityEngine;
using System.Collections;

public class FallStoneControl : MonoBehaviour {
    private Vector3 initLoc;
    private Vector3 targetLoc;
    private Transform tr;

    void Awake() {
        tr = transform;
    }

    void OnEnable() {
        initLoc = tr.position;
        targetLoc = tr.parent.position;
    }

    void OnDisable() {
        tr.position = initLoc;
    }

    void Active() {
        StartCoroutine(ExecuteFall());
    }

    IEnumerator ExecuteFall() {
        float startTime = 0;
        while (startTime <= 1) {
            startTime += Time.deltaTime;
            // The factor grows each frame from the current position, so motion eases out and lands
            // on the target once it passes 1.
            tr.position = Vector3.Lerp(tr.position, targetLoc, startTime);
            yield return 1;
        }
    }
}
