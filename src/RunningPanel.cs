/*
 * The in-run HUD, reached through static self. It refreshes coin and score every fifth frame. It
 * shows armor icons and keeps them current through PlayerAttribute.ArmorEvent while enabled. It
 * also runs timed overlays: resume and revive countdowns, tutorial hints, a floating revive-reward
 * label and a distance board. The countdowns measure real time, so Time.timeScale does not slow
 * them. The resume countdown ends by re-enabling the player, and the revive countdown ends by
 * setting the player state to normal.
 */
using UnityEngine;
using System.Collections;

public class RunningPanel : MonoBehaviour {
	public static RunningPanel self;
	public UILabel coinLabel;
	public UILabel scoreLabel;
    public GameObject[] armors;
    public UILabel countDownLabel;
    public GameObject reviveReward;
    public GameObject tutorialObj;
    public GameObject turnTur;
    public GameObject upTur;
    public GameObject downTur;
    public GameObject tiltTur;
    public GameObject distanceBoard;
    public UILabel boardLabel;
    public Color fromColor;
    public Color toColor;
    public Vector3 fromScale;
    public Vector3 toScale;

	private int curCoin;
	private int curScore;
	void Awake()
	{
		self = this;
	}

    void Update()
    {
        // Refreshing every fifth frame limits string building; the labels can lag the values by up
        // to four frames.
        if (Time.frameCount % 5 == 0)
        {
            coinLabel.text = "" + Player.self.attribute.CurCoin;
            scoreLabel.text = "" + (int)Player.self.attribute.CurScore;
        }
    }

    void OnEnable()
    {
        curScore = (int)Player.self.attribute.CurScore;
        curCoin = Player.self.attribute.CurCoin;
        coinLabel.text = "" + curCoin;
        scoreLabel.text = "" + curScore;
        countDownLabel.gameObject.SetActive(false);
        tutorialObj.SetActive(false);
        reviveReward.SetActive(false);
        distanceBoard.SetActive(false);
        // Armor is drawn once here and again on each ArmorEvent. OnDisable removes the handler, so
        // each enable adds it exactly once.
        PresentArmor();
        PlayerAttribute.ArmorEvent += PresentArmor;
    }

    void OnDisable()
    {
        PlayerAttribute.ArmorEvent -= PresentArmor;
    }



    public void PresentArmor()
    {
        for (int i = 0; i < armors.Length; i++)
        {
            // Icon i shows when i is below the armor count. With Armor 2 and three icons, icons 0
            // and 1 show and icon 2 hides. A count above the array length shows all icons.
            armors[i].SetActive(i < Player.self.attribute.Armor);
        }
    }

    void SpeedUp()
    {
    }

    void SpeedDown()
    {
    }

    void GamePause()
    {
    }

    public void Resume()
    {
        StartCoroutine(ExecuteResume());
    }
    IEnumerator ExecuteResume()
    {
        countDownLabel.gameObject.SetActive(true);
        // The deadline is 3 s ahead on the real-time clock, which ignores the time scale.
        float time = Time.realtimeSinceStartup + 3.0f;
        while (time - Time.realtimeSinceStartup >= 0)
        {
            // The shown number is the remaining time plus one, truncated: 2.4 s left shows 3 and
            // 0.3 s left shows 1. The loop ends once the remaining time goes negative.
            countDownLabel.text = "" + (int)(time - Time.realtimeSinceStartup + 1);
            yield return 1;
        }
        countDownLabel.gameObject.SetActive(false);
        // Re-enables the Player component that PausePanel disabled.
        Player.self.enabled = true;
    }

    public void Revive()
    {
        StartCoroutine(ExecuteRevive());
    }
    IEnumerator ExecuteRevive()
    {
        countDownLabel.gameObject.SetActive(true);
        float time = Time.realtimeSinceStartup + 3.0f;
        while (time - Time.realtimeSinceStartup >= 0)
        {
            countDownLabel.text = "" + (int)(time - Time.realtimeSinceStartup + 1);
            yield return 1;
        }
        countDownLabel.gameObject.SetActive(false);
        // Setting the state back to normal also lets ShowPause work again.
        Player.self.m_playerState = PlayerState.normal;
    }

    public void ShowTutorial(TutorialType type)
    {
        // All hints are hidden first, so only the one for type shows; a type not listed leaves
        // tutorialObj on with no hint.
        tutorialObj.SetActive(true);
        upTur.SetActive(false);
        downTur.SetActive(false);
        turnTur.SetActive(false);
        tiltTur.SetActive(false);
        switch (type)
        {
            case TutorialType.jump:
                upTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(upTur));
                break;
            case TutorialType.slide:
                downTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(downTur));
                break;
            case TutorialType.turn:
                turnTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(turnTur));
                break;
            case TutorialType.tilt:
                tiltTur.SetActive(true);
                StartCoroutine(ExecuteHideTutorial(tiltTur));
                break;
        }
    }

    IEnumerator ExecuteHideTutorial(GameObject obj)
    {
        yield return new WaitForSeconds(2.0f);
        // Hides only the hint object; tutorialObj stays active until the next OnEnable turns it
        // off.
        obj.SetActive(false);
    }

    public void Reward()
    {
        reviveReward.transform.localPosition = Vector3.zero;
        reviveReward.SetActive(true);
        // Uses the label that LanguageLabel made current, so reviveReward must carry a
        // LanguageLabel whose OnEnable has already run.
        UILabel label = reviveReward.GetComponent<LanguageLabel>().curLabel.GetComponent<UILabel>();
        Color c = label.color;
        c.a = 1.0f;
        label.color = c;
        // The label is first made fully opaque, and this zero-alpha copy of its colour becomes the
        // fade target. The reward then rises 500 units over 0.7 s and fades out over 1 s.
        c.a = 0.0f;
        TweenPosition.Begin(reviveReward, 0.7f, new Vector3(0, 500, 0));
        TweenColor.Begin(reviveReward, 1.0f, c);
    }

    void RewardOver()
    {
        reviveReward.SetActive(false);
    }

    public void ShowDistance(int dis)
    {
        // The board tweens in over 1 s, holds, and is deactivated 4 s after the start by
        // HideDistance.
        boardLabel.text = "" + dis;
        distanceBoard.SetActive(true);
        TweenColor.Begin(distanceBoard, 1.0f, fromColor, toColor);
        TweenScale.Begin(distanceBoard, 1.0f, fromScale, toScale);
        StartCoroutine(HideDistance());
    }

    IEnumerator HideDistance()
    {
        yield return new WaitForSeconds(3.0f);
        TweenColor.Begin(distanceBoard, 1.0f, toColor, fromColor);
        TweenScale.Begin(distanceBoard, 1.0f, toScale, fromScale);
        yield return new WaitForSeconds(1.0f);
        distanceBoard.SetActive(false);
    }
}
