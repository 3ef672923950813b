/*
 * When anything enters this trigger, switches the follow camera and the player to stage toLevel.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {
    public int toLevel;
    public CameraAttribute attribute;

    void OnTriggerEnter()
    {
        smoothfollow.self.SetCurAttribute(toLevel);
        Player.self.curLevel = toLevel;
    }
}
