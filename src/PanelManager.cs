/*
 * The central switchboard for UI panels, reached through the static self. Awake initializes the
 * payment SDK, publishes self and shows the main panel. Its parameterless methods are button
 * handlers that switch panels on and off. The menu handlers also send MoveLeft or MoveRight to the
 * panel object to slide it. Store navigation rewrites backMessage.functionName, so one back button
 * returns to the store from a sub-panel and to main from the store. ClickPlay starts the run and
 * spends the consumer items chosen on the choose panel.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public static PanelManager self;
    public GameObject panel;
    public GameObject aboutPanel;
    public GameObject mainPanel;
    public GameObject treasurePanel;
    public GameObject scorePanel;
    public GameObject storePanel;
    public GameObject settingPanel;
    public GameObject playPanel;
    public GameObject failPanel;
    public GameObject pausePanel;
    public GameObject characterPanel;
    public GameObject skillPanel;
    public GameObject upgradesPanel;
    public GameObject buyCoinPanel;
    public GameObject moneyWarnPanel;
    public GameObject moneyWarnWithoutBuyPanel;
    public GameObject choosePanel;
    public GameObject chestPanel;
    public GameObject helpPanel;
    public GameObject confirmExitPanel;
    public GameObject dailyRewardPanel;
    public GameObject gameExitPanel;
    
    /// <summary>
    /// The back button whose target method is swapped between toMainName and toStoreName by the
    /// store navigation methods.
    /// </summary>
    public UIButtonMessage backMessage;
    public string toMainName;
    public string toStoreName;

    public GameObject paymentTipsPanel;
    [HideInInspector]
    public bool isAuthenticate = false;

    public UIFont font;
    bool isMusic = true;
    void Awake()
    {
        // self is assigned only after SDK initialization returns, so PanelManager.self is not yet
        // this instance during that call.
        initPaymentSDK();
        self = this;
        mainPanel.SetActive(true);
    }

    void initPaymentSDK()
    {
        PaymentSDK.getInstance.initPaymentSDK();
        isMusic = PaymentSDK.getInstance.isMusic();
    }
    
    public void Rate()
    {
    }

    void MoreGame()
    {
        Application.OpenURL("http://wapgame.189.cn/");
    }

    public void ReportHighScore(int score)
    {
        // Posts to the Social API's active platform with a null callback, so the outcome is not
        // seen here.
        Social.ReportScore(score, "high_score", null);
    }

    public void ReportRichList(int money)
    {
        Social.ReportScore(money, "rich_list", null);
    }

    public void AchievementUnlock(string achievementId)
    {
        // A progress value of 100 reports the achievement as fully completed.
        Social.ReportProgress(achievementId, 100, null);
    }

    void ClickPlay()
    {
        // Any value other than 1 plays the start animation, and 1 starts directly.
        if (PersistValues.self.SkipAnimation != 1)
        {
            StartManager.self.StartAnimation();
        }
        else
        {
            StartManager.self.DirectStart();
        }
        choosePanel.SetActive(false);
        DailyMissionPanel.self.ShowDialog();
        // Items are spent according to the choices ChoosePanel wrote into the attribute, after the
        // start has been triggered.
        if (Player.self.attribute.Revivable == 1)
        {
            ConsumerItem.AddAmountById("20006", -1);
        }
        if (Player.self.attribute.ColorCrystal)
        {
            ConsumerItem.AddAmountById("20007", -1);
        }
        if (Player.self.attribute.Multiplier == 2)
        {
            ConsumerItem.AddAmountById("20008", 0);
        }

    }

    public void ShowRunningPanel()
    {
        playPanel.SetActive(true);
    }

    void ClickStart()
    {
        mainPanel.SetActive(false);
        choosePanel.SetActive(true);
    }

    void ChooseBack()
    {
        choosePanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    void ClickTreasure()
    {
        treasurePanel.SetActive(true);
        panel.SendMessage("MoveLeft");
    }

    void ClickScore()
    {
        scorePanel.SetActive(true);
        panel.SendMessage("MoveLeft");
    }

    void ClickStore()
    {
        storePanel.SetActive(true);
        panel.SendMessage("MoveLeft");
    }

    void ClickSetting()
    {
        settingPanel.SetActive(true);
        panel.SendMessage("MoveLeft");
    }

    void ClickBack()
    {
        mainPanel.SetActive(true);
        panel.SendMessage("MoveRight");
    }

    void ClickAbout()
    {
        aboutPanel.SetActive(true);
        panel.SendMessage("MoveLeft");
    }

    void BackToMain()
    {
        mainPanel.SetActive(true);
        panel.SendMessage("MoveRight");
    }

    public void BackToStore()
    {
        // The store is the top level, so from here back targets toMainName.
        backMessage.functionName = toMainName;
        characterPanel.SetActive(false);
        skillPanel.SetActive(false);
        upgradesPanel.SetActive(false);
        buyCoinPanel.SetActive(false);
        storePanel.SetActive(true);
    }

    void ShowCharacterPanel()
    {
        // From a sub-panel, back targets toStoreName.
        backMessage.functionName = toStoreName;
        storePanel.SetActive(false);
        characterPanel.SetActive(true);
    }

    void ShowSkillsPanel()
    {
        backMessage.functionName = toStoreName;
        storePanel.SetActive(false);
        skillPanel.SetActive(true);
    }

    void ShowUpgradesPanel()
    {
        backMessage.functionName = toStoreName;
        storePanel.SetActive(false);
        upgradesPanel.SetActive(true);
    }

    /// <summary>
    /// Hides the store, character and upgrade panels before opening the coin shop.
    /// MoneyWarnPanel.GetCrystal also calls this.
    /// </summary>
    public void ShowBuyCoinPanel()
    {
        backMessage.functionName = toStoreName;
        storePanel.SetActive(false);
        characterPanel.SetActive(false);
        upgradesPanel.SetActive(false);
        buyCoinPanel.SetActive(true);
    }


    public void showBuyVersionTips()
    {
        paymentTipsPanel.SendMessage("showVersionTips");
    }

    public void HidePaymentTips()
    {
        paymentTipsPanel.SetActive(false);
    }

    public void ShowPaymentTips(string tips)
    {
        paymentTipsPanel.SetActive(true);
        // The tip text is delivered by SendMessage to a setTipsInfo method on the panel's scripts;
        // with the default options, a missing receiver logs an error.
        paymentTipsPanel.SendMessage("setTipsInfo", tips);
    }

    public void ShowMoneyWarnPanel()
    {
        moneyWarnPanel.SetActive(true);
    }


    public void ShowMoneyWarnPanelWithoutBuy()
    {
        moneyWarnWithoutBuyPanel.SetActive(true);
    }

    public void ShowFail()
    {
        playPanel.SetActive(false);
        failPanel.SetActive(true);
    }

    void ShowHelp()
    {
        choosePanel.SetActive(false);
        helpPanel.SetActive(true);
    }

    void HideHelp()
    {
        choosePanel.SetActive(true);
        helpPanel.SetActive(false);
    }

    public void ShowPause()
    {
        // Pausing happens only in the normal player state; any other state leaves the run
        // untouched.
        if (Player.self.m_playerState != PlayerState.normal)
        {
            return;
        }
        playPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    void ResumeGame()
    {
        pausePanel.SetActive(false);
        playPanel.SetActive(true);
        // Sends Resume to the play panel's scripts; RunningPanel.Resume runs a 3 s countdown
        // before re-enabling the player.
        playPanel.SendMessage("Resume");
    }

    void ShowChestPanel()
    {
        chestPanel.SetActive(true);
        mainPanel.SetActive(false);
    }

    void CloseChestPanel()
    {
        chestPanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    public void ShowConfirmExit()
    {
        confirmExitPanel.SetActive(true);
    }

    
    
    public void ShowGameExit()
    {
        gameExitPanel.SetActive(true);
    }

    public void Exit()
    {
        Application.Quit();
    }

    [ContextMenu("delete all keys")]
    void DeleteKey()
    {
        // An editor context-menu command that deletes every PlayerPrefs key, clearing everything
        // saved there.
        PlayerPrefs.DeleteAll();
    }
}
