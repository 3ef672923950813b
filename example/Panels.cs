// The scene's screens: PanelManager and every panel it names, each with the labels, sliders,
// checkboxes, buttons and data its component needs.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	static void BuildPanels(List<AudioSource> effects)
	{
		GameObject root = Obj("Panels");
		GameObject managerObj = Obj("PanelManager");
		PanelManager pm = managerObj.AddComponent<PanelManager>();
		// These names are sent as messages; the back button below uses toMainName.
		pm.toMainName = "BackToMain";
		pm.toStoreName = "BackToStore";

		GameObject uiCamera = Obj("UICamera", root);
		Camera uiCam = uiCamera.AddComponent<Camera>();
		// The UI camera is orthographic. UIViewport is given it as the source camera, along with
		// the topLeft and bottomRight corner points.
		uiCam.orthographic = true;
		GameObject viewport = Obj("ViewportCamera", root);
		viewport.AddComponent<Camera>().orthographic = true;
		UIViewport fit = viewport.AddComponent<UIViewport>();
		fit.sourceCamera = uiCam;
		fit.topLeft = At(Obj("topLeft", root), new Vector3(-0.5f, 0.5f, 1)).transform;
		fit.bottomRight = At(Obj("bottomRight", root), new Vector3(0.2f, -0.3f, 1)).transform;

		// The book: the main page on the left, the other pages on the right, the shared back button.
		GameObject book = Obj("Book", root);
		PanelInOut inOut = book.AddComponent<PanelInOut>();
		inOut.right = Obj("BookRight", root).transform;
		// BookLeft sits 800 to the left of BookRight; PanelInOut is given both points.
		inOut.left = At(Obj("BookLeft", root), new Vector3(-800, 0, 0)).transform;
		inOut.leftPanels = Obj("LeftPanels", book);
		inOut.rightPanels = Obj("RightPanels", book);
		inOut.backBookPanel = Obj("BackBook", book);
		pm.panel = book;
		GameObject back = Button(inOut.backBookPanel, "backButton");
		pm.backMessage = back.AddComponent<UIButtonMessage>();
		pm.backMessage.target = managerObj;
		// A click on the back button sends the message "BackToMain" to the PanelManager object.
		pm.backMessage.functionName = pm.toMainName;

		// The main page is active under the left pages. Every right-hand page is built inactive.
		pm.mainPanel = Obj("mainPanel", inOut.leftPanels);
		pm.mainPanel.AddComponent<BetaPanel>();
		pm.mainPanel.AddComponent<CrystalUpdate>().crystalLabel = Label(pm.mainPanel, "crystalLabel");
		LanguageLabel title = Obj("title", pm.mainPanel).AddComponent<LanguageLabel>();
		// LanguageLabel is given two label objects, one for each language.
		title.enLabel = Label(title.gameObject, "title_en", "Christmas Run").gameObject;
		title.cnLabel = Label(title.gameObject, "title_cn", "圣诞快跑").gameObject;

		GameObject right = inOut.rightPanels;
		pm.aboutPanel = Obj("aboutPanel", right, false);
		Label(pm.aboutPanel, "aboutLabel", "版本 1.0");
		pm.treasurePanel = BuildTreasurePanel(right);
		pm.scorePanel = BuildScorePanel(right);
		pm.storePanel = Obj("storePanel", right, false);
		pm.storePanel.AddComponent<StorePanel>().buyObj = Obj("buyObj", pm.storePanel);
		pm.settingPanel = Obj("settingPanel", right, false);
		OptionsPanel options = pm.settingPanel.AddComponent<OptionsPanel>();
		options.musicSilder = Obj("musicSlider", pm.settingPanel).AddComponent<UISlider>();
		options.effectSlider = Obj("effectSlider", pm.settingPanel).AddComponent<UISlider>();
		pm.characterPanel = BuildCharacterPanel(right);
		pm.skillPanel = BuildSkillPanel(right);
		pm.upgradesPanel = BuildUpgradesPanel(right);
		pm.buyCoinPanel = BuildBuyCoinPanel(right);

		// These screens sit directly under the root, outside the book.
		pm.choosePanel = BuildChoosePanel(root);
		pm.helpPanel = Obj("helpPanel", root, false);
		Button(pm.helpPanel, "helpPaper").AddComponent<HelpPaper>();
		pm.playPanel = BuildRunningPanel(root);

		pm.failPanel = Obj("failPanel", root, false);
		FailPanel fail = pm.failPanel.AddComponent<FailPanel>();
		fail.scoreLabel = Label(pm.failPanel, "scoreLabel");
		fail.distanceLabel = Label(pm.failPanel, "distanceLabel");
		fail.crystalLabel = Label(pm.failPanel, "crystalLabel");
		pm.pausePanel = Obj("pausePanel", root, false);
		PausePanel pause = pm.pausePanel.AddComponent<PausePanel>();
		pause.scoreLabel = Label(pm.pausePanel, "scoreLabel");
		pause.distanceLabel = Label(pm.pausePanel, "distanceLabel");
		pause.crystalLabel = Label(pm.pausePanel, "crystalLabel");

		pm.moneyWarnPanel = Obj("moneyWarnPanel", root, false);
		pm.moneyWarnPanel.AddComponent<MoneyWarnPanel>();
		// Both warning panels use the same MoneyWarnPanel component.
		pm.moneyWarnWithoutBuyPanel = Obj("moneyWarnWithoutBuyPanel", root, false);
		pm.moneyWarnWithoutBuyPanel.AddComponent<MoneyWarnPanel>();
		pm.chestPanel = BuildChestPanel(root);
		pm.confirmExitPanel = Obj("confirmExitPanel", root, false);
		pm.confirmExitPanel.AddComponent<DialogExit>();
		pm.gameExitPanel = Obj("gameExitPanel", root, false);
		pm.gameExitPanel.AddComponent<GameExit>();
		pm.dailyRewardPanel = Obj("dailyRewardPanel", root, false);
		DailyDialog daily = pm.dailyRewardPanel.AddComponent<DailyDialog>();
		daily.dialog = Obj("dialog", pm.dailyRewardPanel);
		Label(daily.dialog, "rewardLabel", "每日奖励");
		// The dialog is given scales from zero to full size and a white target colour.
		daily.fromScale = Vector3.zero;
		daily.toScale = Vector3.one;
		daily.toColor = Color.white;

		pm.paymentTipsPanel = Obj("paymentTipsPanel", root, false);
		PaymentTips tips = pm.paymentTipsPanel.AddComponent<PaymentTips>();
		tips.tipsLabel = Label(pm.paymentTipsPanel, "tipsLabel");
		tips.yesButton = Button(pm.paymentTipsPanel, "yesButton");
		tips.noButton = Button(pm.paymentTipsPanel, "noButton");
		tips.versionTips = Obj("versionTips", pm.paymentTipsPanel, false);
		Label(tips.versionTips, "versionLabel", "激活正版游戏");

		GameObject mission = Obj("DailyMissionPanel", root);
		DailyMissionPanel missionPanel = mission.AddComponent<DailyMissionPanel>();
		// The mission dialog starts hidden; the show command reports it when it is active.
		missionPanel.dialog = Obj("dialog", mission, false);
		missionPanel.treasureSprites = new UISprite[3];
		missionPanel.completeSprites = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Each of the three goals gets a sprite and an inactive "done" marker.
			missionPanel.treasureSprites[i] = Sprite(missionPanel.dialog, "goal" + (i + 1), "");
			missionPanel.completeSprites[i] = Obj("done" + (i + 1), missionPanel.dialog, false);
		}
		missionPanel.fromScale = Vector3.zero;
		missionPanel.toScale = Vector3.one;
		missionPanel.toColor = Color.white;
	}

	static GameObject BuildTreasurePanel(GameObject parent)
	{
		GameObject panel = Obj("treasurePanel", parent, false);
		TreasureGrid grid = panel.AddComponent<TreasureGrid>();
		grid.treasures = new List<TreasureItem>();
		grid.treasureImages = new List<UISprite>();
		// Treasures 1 to 30 get ids 40001 to 40030, the same as the pickups' treasureIds. Every
		// sprite starts with "treasures_no".
		for (int i = 1; i <= 30; i++)
		{
			TreasureItem item = new TreasureItem();
			item.id = (40000 + i).ToString();
			item.name = "宝物" + i;
			item.imageName = "treasures" + i.ToString("D2");
			grid.treasures.Add(item);
			grid.treasureImages.Add(Sprite(Obj("item" + i.ToString("D2"), panel), "treasure", "treasures_no"));
		}
		return panel;
	}

	static GameObject BuildScorePanel(GameObject parent)
	{
		GameObject panel = Obj("scorePanel", parent, false);
		ScorePanel score = panel.AddComponent<ScorePanel>();
		score.maxScoreLabel = Label(panel, "maxScoreLabel");
		score.maxCoinLabel = Label(panel, "maxCoinLabel");
		score.maxDistanceLabel = Label(panel, "maxDistanceLabel");
		score.totalCoinLabel = Label(panel, "totalCoinLabel");
		score.totalDistanceLabel = Label(panel, "totalDistanceLabel");
		score.totalPlayTime = Label(panel, "totalPlayTime");
		return panel;
	}

	static GameObject BuildCharacterPanel(GameObject parent)
	{
		GameObject panel = Obj("characterPanel", parent, false);
		CharacterPanel characters = panel.AddComponent<CharacterPanel>();
		characters.characters = new List<GameObject>();
		characters.characterDatas = new List<CharacterItem>();
		// ids, names and prices are parallel arrays read by the same index, so they must stay the
		// same length.
		string[] ids = { "10001", "10004", "10008" };
		string[] names = { "汉克斯", "皮特", "爱丽丝" };
		int[] prices = { 3000, 5000, 8000 };
		for (int i = 0; i < ids.Length; i++)
		{
			// Each character preview starts inactive.
			characters.characters.Add(Obj("character" + ids[i], panel, false));
			CharacterItem data = new CharacterItem();
			data.id = ids[i];
			data.name = names[i];
			data.price = prices[i];
			characters.characterDatas.Add(data);
		}
		characters.preObj = Button(panel, "Left");
		characters.nextObj = Button(panel, "Right");
		characters.nameLabel = Label(panel, "nameLabel");
		characters.priceLabel = Label(panel, "priceLabel");
		characters.buyObj = Button(panel, "buyButton");
		characters.unlockedObj = Obj("owned", panel);
		return panel;
	}

	static GameObject BuildSkillPanel(GameObject parent)
	{
		GameObject panel = Obj("skillPanel", parent, false);
		string[] ids = { "20006", "20007", "20008", "20010" };
		string[] names = { "复活", "彩色水晶", "双倍水晶", "宝箱钥匙" };
		// The third item is priced 0.
		int[] prices = { 500, 300, 0, 200 };
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject row = Obj("item" + ids[i], panel);
			ConsumerItemData data = row.AddComponent<ConsumerItemData>();
			data.item = new ConsumerItem();
			data.item.id = ids[i];
			data.item.name = names[i];
			data.item.price = prices[i];
			data.item.quantity = 1;
			data.buyButtonObj = Button(row, "buyButton");
			data.priceLabel = Label(row, "priceLabel");
			data.amountLabel = Label(row, "amountLabel");
		}
		return panel;
	}

	static GameObject BuildUpgradesPanel(GameObject parent)
	{
		GameObject panel = Obj("upgradesPanel", parent, false);
		string[] ids = { "20001", "20002", "20005" };
		string[] names = { "护甲", "磁铁", "无敌" };
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject row = Obj("upgrade" + ids[i], panel);
			UpgradeItemData data = row.AddComponent<UpgradeItemData>();
			data.item = new UpgradeItem();
			data.item.id = ids[i];
			data.item.name = names[i];
			data.buyButtonObj = Button(row, "buyButton");
			data.levelSlider = Obj("levelSlider", row).AddComponent<UISlider>();
			data.priceLabel = Label(row, "priceLabel");
		}
		return panel;
	}

	static GameObject BuildBuyCoinPanel(GameObject parent)
	{
		GameObject panel = Obj("buyCoinPanel", parent, false);
		BuyCoinPanel buy = panel.AddComponent<BuyCoinPanel>();
		buy.loadingPanel = Obj("loadingPanel", panel, false);
		Label(buy.loadingPanel, "loadingLabel", "加载中...");
		GameObject table = Obj("table", panel);
		buy.table = table.AddComponent<UITable>();
		int[] amounts = { 3000, 20000, 50000, 150000 };
		// The packs are built in reverse, pack4 first and pack1 last, each with a label showing
		// its amount.
		for (int i = amounts.Length - 1; i >= 0; i--)
		{
			Label(Button(table, "pack" + (i + 1)), "amountLabel", "" + amounts[i]);
		}
		return panel;
	}

	static GameObject BuildChoosePanel(GameObject parent)
	{
		GameObject panel = Obj("choosePanel", parent, false);
		ChoosePanel choose = panel.AddComponent<ChoosePanel>();
		// Checkbox writes each checkbox's collider straight into ChoosePanel's field through its
		// out parameter.
		choose.reviveLabel = Checkbox(panel, "revive", "OnSelectRevive", out choose.reviveCollider);
		choose.colorCrystalLabel = Checkbox(panel, "colorCrystal", "OnSelectColorCrystal", out choose.colorCrystalCollider);
		choose.doubleCrystalLabel = Checkbox(panel, "doubleCrystal", "OnSelectDoubleCrystal", out choose.doubleCrystalCollider);
		Collider skip;
		Checkbox(panel, "skipAnimation", "OnSkipAnimationChecked", out skip);
		// The skip checkbox's collider is used only to reach its UICheckbox.
		choose.skipAnimationCheckBox = skip.GetComponent<UICheckbox>();
		Transform mark = Obj("chooseMark", panel).transform;
		// Index i gives id "100" + (i+1) as two digits: 0 gives 10001, 3 gives 10004 and 7 gives
		// 10008, the three character panel ids.
		int[] indices = { 0, 3, 7, 8, 9 };
		for (int i = 0; i < indices.Length; i++)
		{
			// The five icons sit 100 apart, from x -200 to 200, at y -200.
			GameObject icon = At(Button(panel, "icon" + indices[i]), new Vector3(-200 + i * 100, -200, 0));
			icon.AddComponent<UISprite>();
			CharacterIcon characterIcon = icon.AddComponent<CharacterIcon>();
			characterIcon.index = indices[i];
			characterIcon.id = "100" + (indices[i] + 1).ToString("D2");
			characterIcon.spriteName = "character" + indices[i];
			// All icons share one chooseMark transform.
			characterIcon.chooseIcon = mark;
		}
		return panel;
	}

	/// <summary>A checkbox that reports to the choose panel, with the label of its held count.</summary>
	static UILabel Checkbox(GameObject panel, string name, string functionName, out Collider collider)
	{
		GameObject go = Button(panel, name);
		UICheckbox box = go.AddComponent<UICheckbox>();
		// Checkbox events go to the choose panel object, calling the named function there.
		box.eventReceiver = panel;
		box.functionName = functionName;
		// This is the BoxCollider that Button added.
		collider = go.GetComponent<Collider>();
		return Label(go, "amountLabel");
	}

	static GameObject BuildRunningPanel(GameObject parent)
	{
		GameObject panel = Obj("playPanel", parent, false);
		RunningPanel running = panel.AddComponent<RunningPanel>();
		panel.AddComponent<Scoll>();
		running.coinLabel = Label(panel, "coinLabel");
		running.scoreLabel = Label(panel, "scoreLabel");
		// There are six armor indicators, armor1 to armor6.
		running.armors = new GameObject[6];
		for (int i = 0; i < running.armors.Length; i++)
		{
			running.armors[i] = Obj("armor" + (i + 1), panel);
		}
		running.countDownLabel = Label(panel, "countDownLabel");
		GameObject reward = Obj("reviveReward", panel);
		LanguageLabel rewardLabel = reward.AddComponent<LanguageLabel>();
		rewardLabel.cnLabel = Label(reward, "reward_cn", "复活奖励").gameObject;
		running.reviveReward = reward;
		running.tutorialObj = Obj("tutorial", panel);
		running.turnTur = Label(running.tutorialObj, "turnTur", "左右滑动转弯").gameObject;
		running.upTur = Label(running.tutorialObj, "upTur", "向上滑动跳跃").gameObject;
		running.downTur = Label(running.tutorialObj, "downTur", "向下滑动滑行").gameObject;
		running.tiltTur = Label(running.tutorialObj, "tiltTur", "左右倾斜手机移动").gameObject;
		running.distanceBoard = Obj("distanceBoard", panel);
		running.boardLabel = Label(running.distanceBoard, "boardLabel");
		// The fade starts from fully transparent white.
		running.fromColor = new Color(1, 1, 1, 0);
		running.toColor = Color.white;
		running.fromScale = Vector3.zero;
		running.toScale = Vector3.one;
		return panel;
	}

	static GameObject BuildChestPanel(GameObject parent)
	{
		GameObject panel = Obj("chestPanel", parent, false);
		Animation ani = panel.AddComponent<Animation>();
		ani.AddClip(new AnimationClip("chest_open", 1), "chest_open");
		ChestPanel chest = panel.AddComponent<ChestPanel>();
		// aniName must match the clip added above, "chest_open".
		chest.aniName = "chest_open";
		chest.glowObj = Obj("glow", panel);
		chest.backCollider = Button(panel, "backButton").GetComponent<Collider>();
		chest.objs = new List<GameObject>();
		chest.contents = new List<ChestItem>();
		// The weights 5, 20, 20, 15 and 40 add up to 100. Only the 10004 prize, a character, is
		// marked to unlock.
		Prize(chest, "10004", true, 1, 5);
		Prize(chest, "20006", false, 2, 20);
		Prize(chest, "20007", false, 2, 20);
		Prize(chest, "20010", false, 1, 15);
		Prize(chest, "00000", false, 500, 40);
		GameObject button = Button(panel, "openButton");
		ChestOpenButton open = button.AddComponent<ChestOpenButton>();
		open.chest = chest;
		// Opening the chest takes key item 20010, the same id sold in the skill panel, or else 300
		// crystals.
		open.costKeyId = "20010";
		open.costCrystalAmount = 300;
		open.keyObj = Obj("key", button);
		open.keyAmountLabel = Label(open.keyObj, "keyAmountLabel");
		open.crystalObj = Obj("crystal", button);
		Label(open.crystalObj, "crystalCostLabel", "" + open.costCrystalAmount);
		chest.button = button;
		return panel;
	}

	/// <summary>A prize of the chest: its preview object with ChestContent, and its weight.</summary>
	static void Prize(ChestPanel chest, string id, bool unlock, int amount, int probability)
	{
		// Prize objects start hidden. objs and contents get one entry each per prize, in the same
		// order.
		GameObject go = Obj("prize" + id, chest.gameObject, false);
		ChestContent content = go.AddComponent<ChestContent>();
		content.id = id;
		content.unlock = unlock;
		content.amount = amount;
		chest.objs.Add(go);
		ChestItem item = new ChestItem();
		item.id = id;
		item.amount = amount;
		item.probability = probability;
		chest.contents.Add(item);
	}
}
