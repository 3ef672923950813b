/*
 * Fills the labels with the stored records and totals from PersistValues each time the panel is
 * enabled, so reopening it shows current values.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {
    public UILabel maxScoreLabel;
    public UILabel maxCoinLabel;
    public UILabel maxDistanceLabel;
    public UILabel totalCoinLabel;
    public UILabel totalDistanceLabel;
    public UILabel totalPlayTime;

    void OnEnable()
    {
        // Prepending an empty string turns each number into text.
        maxScoreLabel.text = "" + PersistValues.self.MaxScore;
        maxCoinLabel.text = "" + PersistValues.self.MaxCoin;
        maxDistanceLabel.text = "" + PersistValues.self.MaxDistance;
        totalCoinLabel.text = "" + PersistValues.self.TotalCoin;
        totalDistanceLabel.text = "" + PersistValues.self.TotalDistance;
        totalPlayTime.text = "" + PersistValues.self.PlayTime;
    }
}
