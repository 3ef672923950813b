/*
 * Game-over screen. On enable it shows the run's coins plus its distance and score cut to whole
 * numbers. It opens the daily reward panel when the first-play-today flag is 1 and at least seven
 * daily missions are complete. Its buttons restart into the choose panel, return to main, or
 * revive into the running panel.
 */
using UnityEngine;

public class FailPanel : MonoBehaviour {
    public UILabel scoreLabel;
    public UILabel distanceLabel;
    public UILabel crystalLabel;

    void OnEnable()
    {
        crystalLabel.text = "" + Player.self.attribute.CurCoin;
        distanceLabel.text = "" + (int)Player.self.attribute.CurDistance;
        scoreLabel.text = "" + (int)Player.self.attribute.CurScore;
        if (DailyOnLine.self.FirstPlayToday == 1 && DailyOnLine.self.DailyMissionComplete >= 7)
        {
            // The flag is cleared before the reward opens, so later fail screens the same day skip
            // it.
            DailyOnLine.self.FirstPlayToday = 0;
            PanelManager.self.dailyRewardPanel.SetActive(true);
        }
    }

    void ClickRestart()
    {
        Player.self.Restart();
        PanelManager.self.failPanel.SetActive(false);
        PanelManager.self.choosePanel.SetActive(true);
    }

    void ReturnToMain()
    {
        Player.self.Restart();
        gameObject.SetActive(false);
        PanelManager.self.mainPanel.SetActive(true);
    }


    void Revive()
    {
        PanelManager.self.playPanel.SetActive(true);
        Player.self.Revive();
        gameObject.SetActive(false);
    }

}
