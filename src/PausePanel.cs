/*
 * Pause screen. On enable it shows the run's coins plus its whole-number distance and score. It
 * also disables the Player component so the player stops updating until RunningPanel's resume
 * countdown re-enables it.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {
    public UILabel scoreLabel;
    public UILabel distanceLabel;
    public UILabel crystalLabel;

    void OnEnable()
    {
        crystalLabel.text = "" + Player.self.attribute.CurCoin;
        distanceLabel.text = "" + (int)Player.self.attribute.CurDistance;
        scoreLabel.text = "" + (int)Player.self.attribute.CurScore;
        Player.self.enabled = false;
    }
}
