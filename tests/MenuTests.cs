/*
 * Checks the menus from start-up through the panels to the start of a run: what start-up sets up,
 * the daily goals, the book pages, the item choice screen, the intro, the score, treasure and
 * settings pages, the exit dialogs, the viewport camera and the language labels. Each test begins
 * with Play.Start, usually on prefs made by Play.NewPrefs, and then drives the game with Play.Do
 * scripts of "send", "tap", "key" and "wait" lines. Results are read back from the "show" text,
 * object activity, labels, PersistValues.self and Engine.Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsMainPanelWandersLaysFirstRoadAndSetsUpSdks()
	{
		// The stored music and effect volumes are checked against the audio sources further on.
		string prefs = Play.NewPrefs(("music_volumn", "0.25"), ("effect_volumn", "0.5"));
		Play.Start(prefs);
		Vector3 cameraBefore = Play.Find("CameraRig").transform.position;
		// After one second the camera rig has moved, because the menu wanders.
		Play.Do("wait 1");

		Assert.StartsWith("panels: Book mainPanel\n", Play.Do("show"));
		Assert.NotEqual(cameraBefore, Play.Find("CameraRig").transform.position);
		GameObject firstRoad = Play.Find("tutorial_1");
		// The first road is laid with its start point on StartPoint.
		Assert.Equal(Play.Find("StartPoint").transform.position, firstRoad.GetComponent<RoadUtil>().m_start.position);
		Assert.True(Play.Find("ObjectPool").transform.GetChildCount() > 10);
		int[] goals = { DailyOnLine.self.DailyMissionIndex1, DailyOnLine.self.DailyMissionIndex2, DailyOnLine.self.DailyMissionIndex3 };
		Assert.Equal(3, goals.Distinct().Count());
		// Three distinct daily goals are drawn, each in the range 2 to 30.
		Assert.All(goals, g => Assert.InRange(g, 2, 30));
		Assert.Contains(Engine.Log, line => line == "PaymentJoy.onCreate" || line == "already created");
		Assert.Contains("Adunion: banner ad at position 6", Engine.Log);
		Assert.Equal(0.25f, Play.Find("Music/background").GetComponent<AudioSource>().volume);
		Assert.Equal(0.5f, Play.Find("Music/UI_buy").GetComponent<AudioSource>().volume);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void DailyGoalsAreDrawnOncePerDay()
	{
		string prefs = Play.NewPrefs();
		Play.Start(prefs, 1);
		int first = DailyOnLine.self.DailyMissionIndex1;
		DailyOnLine.self.DailyMissionComplete = 3;
		// A second start on the same prefs keeps the day's goals and their progress.
		Play.Start(prefs, 2);
		Assert.Equal(first, DailyOnLine.self.DailyMissionIndex1);
		Assert.Equal(3, DailyOnLine.self.DailyMissionComplete);

		// This stores a different day of the year, and day 365 wraps to 1; day 100, for example,
		// stores 101. The next start then draws again, resetting progress and setting
		// FirstPlayToday.
		Play.Store("daily_date", "" + (System.DateTime.Now.DayOfYear % 365 + 1));
		Play.Start(prefs, 3);
		Assert.Equal(0, DailyOnLine.self.DailyMissionComplete);
		Assert.Equal(1, DailyOnLine.self.FirstPlayToday);
	}

	[Fact]
	public void MenuPagesSlideTheBookAndBackClosesThem()
	{
		Play.Start();
		foreach (string page in new[] { "Score", "Treasure", "Store", "Setting", "About" })
		{
			// Each page slides the book to the BookLeft marker and hides the left panels.
			Play.Do("send PanelManager Click" + page + "\nwait 0.5");
			Assert.Contains(page.ToLower() + "Panel", Play.Do("show").Split('\n')[0]);
			Assert.False(Play.Active("Panels/Book/LeftPanels"));
			Assert.Equal(Play.Find("BookLeft").transform.position, Play.Find("Book").transform.position);

			// The score page closes through PanelManager.ClickBack, the others through the back
			// button. Either way the book returns to BookRight and the page goes inactive.
			Play.Do(page == "Score" ? "send PanelManager ClickBack\nwait 0.5" : "tap Panels/Book/BackBook/backButton\nwait 0.5");
			Assert.Equal("panels: Book mainPanel", Play.Do("show").Split('\n')[0]);
			Assert.Equal(Play.Find("BookRight").transform.position, Play.Find("Book").transform.position);
			Assert.False(Play.Find("Book").transform.Find("RightPanels/" + page.ToLower() + "Panel").gameObject.activeSelf);
		}
	}

	[Fact]
	public void ChooseScreenTicksOnlyHeldItemsAndStoresSkipAnimation()
	{
		Play.Start(Play.NewPrefs(("20006_amount", "2"), ("20008_amount", "1")));
		Play.Do("send PanelManager ClickStart");
		// The amount labels show the held counts: 2 for revive and 0 for colorCrystal.
		Assert.Equal("2", Play.Label("Panels/choosePanel/revive/amountLabel"));
		Assert.Equal("0", Play.Label("Panels/choosePanel/colorCrystal/amountLabel"));

		// A successful tap answers with an empty string, and a tap on an item with none held
		// answers with an error line.
		Assert.Equal("", Play.Do("tap Panels/choosePanel/revive\ntap Panels/choosePanel/doubleCrystal"));
		Assert.Equal("Panels/choosePanel/colorCrystal is not clickable", Play.Do("tap Panels/choosePanel/colorCrystal"));
		// The ticks set one revive and a crystal multiplier of 2, and leave ColorCrystal off.
		Assert.Equal(1, Player.self.attribute.Revivable);
		Assert.Equal(2, Player.self.attribute.Multiplier);
		Assert.False(Player.self.attribute.ColorCrystal);

		Play.Do("tap Panels/choosePanel/skipAnimation");
		Assert.Equal(1, PersistValues.self.SkipAnimation);
		Play.Do("send PanelManager ShowHelp");
		Assert.Contains("helpPanel", Play.Do("show").Split('\n')[0]);
		Play.Do("tap Panels/helpPanel/helpPaper");
		Assert.False(Play.Active("Panels/helpPanel/helpPaper"));
		// Going back and starting again clears the revive tick and its count, but the stored
		// skip-animation choice stays ticked.
		Play.Do("send PanelManager HideHelp\nsend PanelManager ChooseBack\nsend PanelManager ClickStart");
		Assert.Equal(0, Player.self.attribute.Revivable);
		Assert.False(Play.Find("Panels/choosePanel/revive").GetComponent<UICheckbox>().isChecked);
		Assert.True(Play.Find("Panels/choosePanel/skipAnimation").GetComponent<UICheckbox>().isChecked);
	}

	[Fact]
	public void PlayRunsTheIntroThenHandsOverToTheChosenRunner()
	{
		Play.Start(Play.NewPrefs(("20006_amount", "2"), ("current_character_index", "3")));
		Play.Do("send PanelManager ClickStart\ntap Panels/choosePanel/revive\nsend PanelManager ClickPlay");
		Assert.Contains("dailyMission", Play.Do("show").Split('\n')[0]);
		// Play spends one of the two held revives.
		Assert.Equal(1, ConsumerItem.GetAmountById("20006"));
		// The gift may show only while Time.time is at most 1.
		Assert.False(Play.Active("StartManager/Gift") && Time.time > 1);
		Play.Do("wait 1");
		Assert.False(Play.Active("StartManager/Gift"));
		// The runner waits paused through the intro and is running 3.5 s after Play, as the
		// character stored at index 3.
		Assert.Equal(PlayerState.pause, Player.self.m_playerState);

		Play.Do("wait 2.5");
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);
		Assert.True(Play.Active("Player/runner3"));
		Assert.StartsWith("panels: Book playPanel", Play.Do("show"));
		Assert.True(smoothfollow.self.iflook);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void SkippingTheIntroStartsAtOnceAsSanta()
	{
		// With skip_animation stored, Play starts the run at once as santa. Within 1 s the runner
		// covers more than 20 in z.
		Play.Start(Play.NewPrefs(("skip_animation", "1")));
		Play.Do("send PanelManager ClickStart\nsend PanelManager ClickPlay");
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);
		Assert.True(Play.Active("Player/santa"));
		float z = Player.self.transform.position.z;
		Play.Do("wait 1");
		Assert.True(Player.self.transform.position.z > z + 20);
	}

	[Fact]
	public void ScorePageShowsStoredRecords()
	{
		Play.Start(Play.NewPrefs(("max_score", "950"), ("max_crystal", "40"), ("max_distance", "77"), ("total_coin", "300"), ("total_distance", "1200"), ("total_play_time", "6")));
		Play.Do("send PanelManager ClickScore");
		// The max_crystal pref feeds maxCoinLabel and total_coin feeds totalCoinLabel.
		string[] expected = { "maxScoreLabel: 950", "maxCoinLabel: 40", "maxDistanceLabel: 77", "totalCoinLabel: 300", "totalDistanceLabel: 1200", "totalPlayTime: 6" };
		string show = Play.Do("show");
		Assert.All(expected, e => Assert.Contains(e, show));
	}

	[Fact]
	public void TreasurePageFillsFirstSlotsWithUnlockedImages()
	{
		// Unlocked treasures fill slots in order, with id 40005 giving "treasures05" in slot 1.
		// Slots without a treasure show "treasures_no".
		Play.Start(Play.NewPrefs(("40005_unlocked", "1"), ("40012_unlocked", "1")));
		Play.Do("send PanelManager ClickTreasure");
		UISprite Slot(int i) => Play.Find("Panels/Book/RightPanels/treasurePanel/item" + i.ToString("D2") + "/treasure").GetComponent<UISprite>();
		Assert.Equal("treasures05", Slot(1).spriteName);
		Assert.Equal("treasures12", Slot(2).spriteName);
		Assert.Equal("treasures_no", Slot(3).spriteName);
	}

	[Fact]
	public void SettingsShowAndStoreVolumesAndOpenHomePage()
	{
		Play.Start(Play.NewPrefs(("music_volumn", "0.75")));
		Play.Do("send PanelManager ClickSetting");
		Assert.Equal(0.75f, Play.Find("Panels/Book/RightPanels/settingPanel/musicSlider").GetComponent<UISlider>().sliderValue);

		// Each slider change is stored and applied at once: music to the wander source, effects to
		// eat_crystal and to NGUITools.soundVolume.
		Play.Do("send Panels/Book/RightPanels/settingPanel OnMusicChange 0.3\nsend Panels/Book/RightPanels/settingPanel OnEffectChange 0.4");
		Assert.Equal(0.3f, PersistValues.self.MusicVolumn);
		Assert.Equal(0.3f, Play.Find("Music/wander").GetComponent<AudioSource>().volume);
		Assert.Equal(0.4f, Play.Find("Music/eat_crystal").GetComponent<AudioSource>().volume);
		Assert.Equal(0.4f, NGUITools.soundVolume);

		// The stub Application.OpenURL only logs the address, so the log is checked.
		Play.Do("send Panels/Book/RightPanels/settingPanel OpenHomeWeb");
		Assert.Contains("Application.OpenURL http://www.studio.example", Engine.Log);
	}

	[Fact]
	public void EscapeOpensAndClosesTheExitDialogsAndConfirmQuits()
	{
		Play.Start();
		// Escape opens the game exit dialog, a second Escape closes it, and Cancel closes it too.
		Play.Do("key Escape");
		Assert.True(Play.Active("Panels/gameExitPanel"));
		Play.Do("key Escape\nwait 0.1");
		Assert.False(Play.Active("Panels/gameExitPanel"));
		Play.Do("key Escape\nsend Panels/gameExitPanel Cancel");
		Assert.False(Play.Active("Panels/gameExitPanel"));

		Play.Store("skip_animation", "1");
		Play.Do("send PanelManager ClickStart\nsend PanelManager ClickPlay\nwait 1\nsend PanelManager ShowConfirmExit");
		Assert.True(Play.Active("Panels/confirmExitPanel"));
		Player.self.invincibleLastTime = 5;
		// Confirming exit during a run clears invincibility, returns to the main panel and puts
		// the runner at the origin, without quitting.
		Play.Do("send Panels/confirmExitPanel Confirm");
		Assert.True(Player.self.invincibleLastTime < 0);
		Assert.False(Play.Active("Panels/confirmExitPanel"));
		Assert.StartsWith("panels: Book mainPanel", Play.Do("show"));
		Assert.Equal(Vector3.zero, Player.self.transform.position);
		Assert.False(Engine.QuitRequested);
		Assert.Equal(0, Engine.Errors);
		// Only Confirm in the game exit dialog quits, through the stub Application.Quit, which
		// sets the engine's quit flag.
		Play.Do("key Escape\nsend Panels/gameExitPanel Confirm");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ViewportCameraFitsTheRectangleBetweenItsMarkers()
	{
		Play.Start();
		Camera cam = Play.Find("Panels/ViewportCamera").GetComponent<Camera>();
		Camera source = Play.Find("Panels/UICamera").GetComponent<Camera>();
		Vector3 tl = source.WorldToScreenPoint(Play.Find("Panels/topLeft").transform.position);
		Vector3 br = source.WorldToScreenPoint(Play.Find("Panels/bottomRight").transform.position);

		// The viewport rect is built from the UI camera's screen points of the two markers,
		// divided by the screen size: x from topLeft, y from bottomRight, height from their y
		// difference. The orthographic size matches the rect height to 4 places.
		Assert.Equal(tl.x / Screen.width, cam.rect.x, 4);
		Assert.Equal(br.y / Screen.height, cam.rect.y, 4);
		Assert.Equal((tl.y - br.y) / Screen.height, cam.rect.height, 4);
		Assert.True(cam.rect.width > 0 && cam.rect.height > 0);
		Assert.Equal(cam.rect.height, cam.orthographicSize, 4);
	}

	[Fact]
	public void LanguageLabelsShowTheChineseLabel()
	{
		Play.Start();
		string show = Play.Do("show");
		// The Chinese title label is shown and the English one is not listed.
		Assert.Contains("title_cn: 圣诞快跑", show);
		Assert.DoesNotContain("title_en", show);
	}
}
