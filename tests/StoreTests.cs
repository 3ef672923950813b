/*
 * Drives the store, choose, chest and payment panels by sending messages and taps to panel paths,
 * then checks labels, button visibility, stored amounts and Engine.Log. A purchase made outside
 * Play.Paid gets a failed payment answer and changes nothing, but it still logs its doCharge line.
 * The same purchase inside Play.Paid succeeds.
 */
using System;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// Path prefix shared by the store's right-hand panels.
	/// </summary>
	const string Store = "Panels/Book/RightPanels/";

	[Fact]
	public void CharacterPageBrowsesAndBuysThroughPaymentByIdUnpaidStaysLocked()
	{
		Play.Start(Play.NewPrefs(("10001_unlocked", "1")));
		Play.Do("send PanelManager ClickStore\nwait 0.5\nsend PanelManager ShowCharacterPanel");
		Assert.True(Play.Active(Store + "characterPanel/owned"));
		// The first character page is owned and has no Left button.
		Assert.False(Play.Active(Store + "characterPanel/Left"));

		Play.Do("send " + Store + "characterPanel Right");
		Assert.Equal("皮特", Play.Label(Store + "characterPanel/nameLabel"));
		Assert.Equal("5000", Play.Label(Store + "characterPanel/priceLabel"));
		// Unpaid, OnBuy logs "PaymentJoy.doCharge 3" but leaves 10004 locked and the buy button
		// shown.
		Play.Do("send " + Store + "characterPanel OnBuy\nwait 1");
		Assert.Contains("PaymentJoy.doCharge 3", Engine.Log);
		Assert.True(Play.Active(Store + "characterPanel/buyButton"));
		Assert.Equal(0, CharacterItem.GetUnlockedById("10004"));

		Play.Do("send " + Store + "characterPanel Right");
		// The page after that has no Right button.
		Assert.False(Play.Active(Store + "characterPanel/Right"));
		Play.Paid(() => Play.Do("send " + Store + "characterPanel OnBuy\nwait 1"));
		Assert.Contains("PaymentJoy.doCharge 4", Engine.Log);
		Assert.Equal(1, CharacterItem.GetUnlockedById("10008"));
		Assert.True(Play.Active(Store + "characterPanel/owned"));
		Assert.Equal(1, CharacterItem.CurUnlockedCharacter);
	}

	[Fact]
	public void CharacterIconsAreGreyWhileLockedAndATapChoosesTheRunner()
	{
		Play.Start(Play.NewPrefs(("10004_unlocked", "1")));
		Play.Do("send PanelManager ClickStart");
		Assert.Equal("character0grey", Play.Find("Panels/choosePanel/icon0").GetComponent<UISprite>().spriteName);
		// A locked icon is refused, and the command output says so. At the start, the choose mark
		// sits on icon9.
		Assert.Equal("Panels/choosePanel/icon0 is not clickable", Play.Do("tap Panels/choosePanel/icon0"));
		Assert.Equal(Play.Find("Panels/choosePanel/icon9").transform.position, Play.Find("Panels/choosePanel/chooseMark").transform.position);

		// With 10004 stored as unlocked, icon3 takes the tap, switches to its coloured sprite and
		// sets CharacterIndex to 3.
		Play.Do("tap Panels/choosePanel/icon3");
		Assert.Equal("character3", Play.Find("Panels/choosePanel/icon3").GetComponent<UISprite>().spriteName);
		Assert.Equal(3, PersistValues.self.CharacterIndex);
		Assert.Equal(Play.Find("Panels/choosePanel/icon3").transform.position, Play.Find("Panels/choosePanel/chooseMark").transform.position);
	}

	[Fact]
	public void ItemsAreBoughtWithCrystalsOrWarnAndDoubleCrystalIsPaidOnce()
	{
		Play.Start(Play.NewPrefs(("00000_amount", "700")));
		Play.Do("send PanelManager ClickStore\nwait 0.5\nsend PanelManager ShowSkillsPanel");
		Play.Do("send " + Store + "skillPanel/item20006 OnBuy");
		// Item 20006 costs 500, so 700 crystals become 200.
		Assert.Equal(200, PersistValues.self.CryStal);
		Assert.Equal("1", Play.Label(Store + "skillPanel/item20006/amountLabel"));
		Assert.True(Play.Find("Music/UI_buy").GetComponent<AudioSource>().isPlaying);

		// With 200 crystals left, a second buy spends nothing and opens the money warning.
		Play.Do("send " + Store + "skillPanel/item20006 OnBuy");
		Assert.Equal(200, PersistValues.self.CryStal);
		Assert.True(Play.Active("Panels/moneyWarnWithoutBuyPanel"));
		Play.Do("send Panels/moneyWarnWithoutBuyPanel Close");

		Play.Do("send " + Store + "skillPanel/item20008 OnBuy\nwait 1");
		Assert.Contains("PaymentJoy.doCharge 7", Engine.Log);
		Assert.Equal("未购买", Play.Label(Store + "skillPanel/item20008/priceLabel"));
		// Item 20008 is bought by payment, not crystals. After a paid buy its amount is 1, its buy
		// button is hidden and the crystals stay at 200.
		Play.Paid(() => Play.Do("send " + Store + "skillPanel/item20008 OnBuy\nwait 1"));
		Assert.Equal(1, ConsumerItem.GetAmountById("20008"));
		Assert.Equal("已购买", Play.Label(Store + "skillPanel/item20008/priceLabel"));
		Assert.False(Play.Active(Store + "skillPanel/item20008/buyButton"));
		Assert.Equal(200, PersistValues.self.CryStal);
	}

	[Fact]
	public void UpgradesPayLevelCostsAndAskPaymentWhenShort()
	{
		Play.Start(Play.NewPrefs(("00000_amount", "1300")));
		string row = Store + "upgradesPanel/upgrade20002";
		Play.Do("send PanelManager ClickStore\nwait 0.5\nsend PanelManager ShowUpgradesPanel");
		Assert.Equal("500", Play.Label(row + "/priceLabel"));
		Play.Do("send " + row + " OnBuy\nsend " + row + " OnBuy");
		Assert.Equal(2, UpgradeItem.GetLevelById("20002"));
		// The first two levels cost 500 and then 750: 1300 - 500 - 750 = 50. The slider reads 0.4,
		// that is 2 of 5 levels, and the next level costs 1500.
		Assert.Equal(50, PersistValues.self.CryStal);
		Assert.Equal(0.4f, Play.Find(row + "/levelSlider").GetComponent<UISlider>().sliderValue);
		Assert.Equal("1500", Play.Label(row + "/priceLabel"));
		Assert.Equal(1, UpgradeItem.CurLevel1);

		Play.Do("send " + row + " OnBuy\nwait 1");
		// 50 crystals are short of 1500, so OnBuy asks for payment with "PaymentJoy.doCharge 6".
		// Unpaid, the level stays at 2.
		Assert.Contains("PaymentJoy.doCharge 6", Engine.Log);
		Assert.Equal(2, UpgradeItem.GetLevelById("20002"));
		// Three paid buys take the level from 2 to the top level, 5. There the buy button and
		// price label are hidden.
		Play.Paid(() => Play.Do("send " + row + " OnBuy\nwait 1\nsend " + row + " OnBuy\nwait 1\nsend " + row + " OnBuy\nwait 1"));
		Assert.Equal(5, UpgradeItem.GetLevelById("20002"));
		Assert.False(Play.Active(row + "/buyButton"));
		Assert.False(Play.Active(row + "/priceLabel"));
		Assert.Equal(1, UpgradeItem.CurLevel5);
		Assert.Contains("Social: achievement 93 100%", Engine.Log);
		Assert.Contains("Social: achievement 9z 100%", Engine.Log);
		Assert.DoesNotContain("Social: achievement 9u 100%", Engine.Log);
	}

	[Fact]
	public void BuyCoinPageRepositionsItsTableAndShowsLoading()
	{
		Play.Start();
		Play.Do("send PanelManager ClickStore\nwait 0.5\nsend PanelManager ShowSkillsPanel\nsend PanelManager ShowMoneyWarnPanel\nsend Panels/moneyWarnPanel GetCrystal");
		Assert.True(Play.Active(Store + "buyCoinPanel"));
		Assert.False(Play.Active("Panels/moneyWarnPanel"));
		// The pack rows are laid out 100 apart, with pack1 at the top.
		Assert.Equal(-100, Play.Find(Store + "buyCoinPanel/table/pack2").transform.localPosition.y);
		Assert.Equal(0, Play.Find(Store + "buyCoinPanel/table/pack1").transform.localPosition.y);

		Play.Do("send " + Store + "buyCoinPanel Buy3");
		Assert.True(Play.Find("Music/UI_buy_crystal").GetComponent<AudioSource>().isPlaying);
		Assert.True(Play.Active(Store + "buyCoinPanel/loadingPanel"));
		Play.Do("send PanelManager BackToStore");
		Assert.True(Play.Active(Store + "storePanel"));
		// Back from the buy page, the store panel shows again, and its back message leads to the
		// main panel.
		Assert.Equal("BackToMain", PanelManager.self.backMessage.functionName);
	}

	[Fact]
	public void ChestSpendsAKeyBeforeCrystalsAndGrantsTheDrawnPrize()
	{
		Play.Start(Play.NewPrefs(("20010_amount", "1"), ("00000_amount", "350")));
		Play.Do("send PanelManager ShowChestPanel");
		ChestPanel chest = Play.Find("Panels/chestPanel").GetComponent<ChestPanel>();
		Assert.True(Play.Active("Panels/chestPanel/openButton/key"));
		Assert.Equal("1", Play.Label("Panels/chestPanel/openButton/key/keyAmountLabel"));
		System.Collections.Generic.HashSet<GameObject> previews = new System.Collections.Generic.HashSet<GameObject>();
		// Once per second the preview shows exactly one object, and over five seconds more than
		// one different object appears.
		for (int i = 0; i < 5; i++)
		{
			Play.Do("wait 1");
			Assert.Single(chest.objs.FindAll(o => o.activeSelf));
			previews.Add(chest.objs.Find(o => o.activeSelf));
		}
		Assert.True(previews.Count > 1);

		// With contents 0 to 3 weighted 0, only contents[4] can be drawn.
		for (int i = 0; i < 4; i++) chest.contents[i].probability = 0;
		Play.Do("tap Panels/chestPanel/openButton\nwait 0.1");
		// The first opening spends the single key, not crystals. The prize then adds 500 crystals:
		// 350 + 500 = 850.
		Assert.Equal(0, ConsumerItem.GetAmountById("20010"));
		Assert.False(Play.Active("Panels/chestPanel/openButton"));
		Play.Do("wait 2.1");
		Assert.Equal(850, PersistValues.self.CryStal);
		Assert.True(Play.Active("Panels/chestPanel/openButton/crystal"));

		chest.contents[4].probability = 0;
		chest.contents[1].probability = 1;
		Play.Do("tap Panels/chestPanel/openButton\nwait 2.2");
		// Without a key, each opening costs 300 crystals. Here 850 becomes 550, and contents[1]
		// adds 2 of item 20006.
		Assert.Equal(550, PersistValues.self.CryStal);
		Assert.Equal(2, ConsumerItem.GetAmountById("20006"));
		Play.Do("tap Panels/chestPanel/openButton\nwait 2.2\ntap Panels/chestPanel/openButton\nwait 2.2");
		Assert.Equal(250, PersistValues.self.CryStal);
		// The next opening takes 550 to 250. The one after finds 250 short of 300, opens the money
		// warning and draws nothing, so 20006 ends at 4.
		Assert.True(Play.Active("Panels/moneyWarnWithoutBuyPanel"));
		Assert.Equal(4, ConsumerItem.GetAmountById("20006"));
		Play.Do("send PanelManager CloseChestPanel");
		Assert.True(Play.Active("Panels/Book/LeftPanels/mainPanel"));
	}

	[Fact]
	public void ChestDrawFollowsTheWeights()
	{
		// Seed 7 makes the 40 draws repeat from run to run.
		Play.Start(Play.NewPrefs(("00000_amount", "100000")), 7);
		Play.Do("send PanelManager ShowChestPanel");
		ChestPanel chest = Play.Find("Panels/chestPanel").GetComponent<ChestPanel>();
		chest.contents[0].probability = 0;
		int before = ConsumerItem.GetAmountById("20006");
		for (int i = 0; i < 40; i++) Play.Do("tap Panels/chestPanel/openButton\nwait 2.2");
		// Each revive prize adds 2 of item 20006, so half the gain counts the draws. With
		// contents[0] weighted 0, 10004 stays locked.
		int revives = (ConsumerItem.GetAmountById("20006") - before) / 2;
		int keys = ConsumerItem.GetAmountById("20010");
		Assert.Equal(0, CharacterItem.GetUnlockedById("10004"));
		Assert.InRange(revives, 3, 17);
		Assert.True(keys < revives + 10);

		for (int i = 1; i < 5; i++) chest.contents[i].probability = 0;
		// With only contents[0] left, one opening unlocks 10004.
		chest.contents[0].probability = 1;
		Play.Do("tap Panels/chestPanel/openButton\nwait 2.2");
		Assert.Equal(1, CharacterItem.GetUnlockedById("10004"));
	}

	[Fact]
	public void PaymentPromptChargesOnYesReportsCancelOnNoAndShowsVersionTips()
	{
		Play.Start();
		int reported = 0;
		PaymentUtils.self.showPaymentTips(6, r => reported = r);
		Play.Do("wait 1");
		// Unpaid, the callback receives PAYMENT_FAILED within a second.
		Assert.Equal(PaymentResultCode.PAYMENT_FAILED, reported);

		Play.Do("send PanelManager ShowPaymentTips 水晶不足，需要直接升级吗？");
		Assert.Equal("水晶不足，需要直接升级吗？", Play.Label("Panels/paymentTipsPanel/tipsLabel"));
		Play.Do("send Panels/paymentTipsPanel surePayment\nwait 1");
		// Pressing yes charges again. The log then holds two "doCharge 6" lines, one from the call
		// above and one from this press.
		Assert.Equal(2, Engine.Log.FindAll(l => l == "PaymentJoy.doCharge 6").Count);
		Assert.False(Play.Active("Panels/paymentTipsPanel/yesButton"));

		Play.Do("send PanelManager ShowPaymentTips again\nsend PanelManager showBuyVersionTips");
		Assert.True(Play.Active("Panels/paymentTipsPanel/versionTips"));
		Play.Do("send Panels/paymentTipsPanel hideVersionTips\nsend Panels/paymentTipsPanel notPayment");
		// Pressing no reports 999 to the callback and hides the panel.
		Assert.Equal(999, reported);
		Assert.False(Play.Active("Panels/paymentTipsPanel"));
	}
}
