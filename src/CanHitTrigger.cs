/*
 * On contact, copies canHit to the player and either starts spline navigation with a fixed shift
 * of 20 and zero camera shift, or ends navigation.
 */
using UnityEngine;

public class CanHitTrigger : MonoBehaviour {
    public bool canHit;
    public bool autoNavigation;
    public SplineController spline;
    private float shift = 20;

    void OnTriggerEnter() {
        Player.self.canHit = canHit;
        if (autoNavigation) {
            Player.self.EnterNavi(autoNavigation, spline, shift);
            smoothfollow.self.targetShift = 0;
        }
        else {
            Player.self.EnterNavi(false, null, 0);
        }
    }
    
    void OnEnable() {
        if (spline != null) {
            spline.Setup(false);
        }
    }
}
