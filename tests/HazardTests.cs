/*
 * Drives whole play sessions through the Play helpers and checks how hazards treat the runner:
 * death, armor loss, ragdoll, revive, pause, the trial payment and the records stored after a run.
 * Most tests start a run with Play.StartRun, let it settle with a short wait, then either lay
 * pieces with Play.Place or Aside or send OnTriggerEnter straight to a trigger with the runner's
 * collider, so no physics contact is needed. Results are read from the Player.self and
 * PersistValues.self singletons, from panel labels through Play.Do("show"), and from Engine.Log,
 * where payment, ad and Social calls are printed.
 */
using System;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>
	/// The current runner's world position, read fresh on every use, so asserts after a wait see
	/// where the runner is now.
	/// </summary>
	static Vector3 Runner { get { return Player.self.transform.position; } }

	/// <summary>A pooled piece laid away from the runner's road.</summary>
	static GameObject Aside(string tag)
	{
		// The piece comes from the pool by tag and is moved to x = 500 before it is activated, so
		// the runner never meets it while the test pokes it directly.
		GameObject piece = ObjectPool.self.getObject(tag);
		piece.transform.position = new Vector3(500, 0, 0);
		piece.SetActive(true);
		return piece;
	}

	/// <summary>The component of that kind in the trap's hierarchy.</summary>
	static Component Holder(Transform trap, Type kind)
	{
		// Scans every live object of type kind and keeps the first whose root transform is trap.
		// This works only when trap is a root object. When nothing matches, Array.Find gives null
		// and the cast passes that null on.
		return (Component)Array.Find(UnityEngine.Object.FindObjectsOfType(kind), c => ((Component)c).transform.root == trap);
	}

	/// <summary>
	/// Each trigger kind's rule: the runner in a state (armor, invincible, jumping, sliding; "high"
	/// for a raised trap) meets it, and is killed, hurt (loses one armor) or let through.
	/// </summary>
	[Theory]
	[InlineData("trap 01", typeof(Trap01Trigger), "plain", "dead")]
	[InlineData("trap 01", typeof(Trap01Trigger), "jump", "safe")]
	[InlineData("trap 01", typeof(Trap01Trigger), "high jump", "dead")]
	[InlineData("trap 01", typeof(Trap01Trigger), "high slide", "safe")]
	[InlineData("trap 02", typeof(Trap02Trigger), "armor", "hurt")]
	[InlineData("trap 02", typeof(Trap02Trigger), "slide", "safe")]
	[InlineData("trap 03", typeof(Trap03Trigger), "slide", "dead")]
	[InlineData("trap 03", typeof(Trap03Trigger), "armor", "hurt")]
	[InlineData("trap 04", typeof(Trap04Trigger), "armor", "hurt")]
	[InlineData("trap 05", typeof(Trap05Trigger), "armor", "dead")]
	[InlineData("trap 05", typeof(Trap05Trigger), "invincible", "safe")]
	[InlineData("trap 06", typeof(Trap06Trigger), "slide armor", "dead")]
	[InlineData("trap 07", typeof(Trap07Trigger), "armor", "hurt")]
	[InlineData("trap 08", typeof(Trap08Trigger), "high", "dead")]
	[InlineData("trap 08", typeof(Trap08Trigger), "high slide", "safe")]
	[InlineData("trap 09", typeof(Trap09Trigger), "slide", "safe")]
	[InlineData("trap 09", typeof(Trap09Trigger), "armor", "dead")]
	[InlineData("trap 10", typeof(Trap10Trigger), "jump", "safe")]
	[InlineData("trap 10", typeof(Trap10Trigger), "armor", "hurt")]
	[InlineData("trap 11", typeof(Trap11Trigger), "jump", "dead")]
	[InlineData("trap 12", typeof(Trap12Trigger), "armor", "hurt")]
	[InlineData("trap 12", typeof(Trap12Trigger), "invincible", "safe")]
	[InlineData("trap 13", typeof(HurtTrigger), "armor", "hurt")]
	[InlineData("trap 13", typeof(HurtTrigger), "plain", "dead")]
	[InlineData("trap 14", typeof(SlideTrigger), "slide", "safe")]
	[InlineData("trap 14", typeof(SlideTrigger), "armor", "dead")]
	[InlineData("trap 15", typeof(JumpTrigger), "invincible", "dead")]
	[InlineData("trap 15", typeof(JumpTrigger), "jump", "safe")]
	[InlineData("level1_third_a", typeof(DeadTrigger), "armor", "hurt")]
	[InlineData("level1_third_a", typeof(FallTrigger), "invincible", "dead")]
	public void EachTriggerKindAppliesItsRule(string tag, Type kind, string state, string outcome)
	{
		// The state string is matched by substring, so one case can combine flags. For example,
		// "high slide" raises the trap and sets downLastTime, and "slide armor" keeps the armor
		// and slides.
		Play.StartRun();
		Play.Do("wait 0.5");
		// Armor is kept only when the state names it, so a "plain" hit that would only hurt a
		// runner with armor kills instead.
		if (!state.Contains("armor")) Player.self.attribute.Armor = 0;
		GameObject trap = ObjectPool.self.getObject(tag);
		trap.SetActive(true);
		Component trigger = Holder(trap.transform, kind);
		// The trap is raised before any runner flag is set, so the trigger already holds its high
		// setting when the runner arrives.
		if (state.Contains("high")) trigger.SendMessage("SetHigh", true);
		if (state.Contains("invincible")) Player.self.invincibleLastTime = 5;
		if (state.Contains("jump")) Player.self.doingJump = true;
		if (state.Contains("slide")) Player.self.downLastTime = 1;
		// Armor is read only after the state is set up, so the final check compares against the
		// armor the runner held at the moment of contact.
		int armor = Player.self.attribute.Armor;

		trigger.SendMessage("OnTriggerEnter", Player.self.GetComponent<Collider>());
		// One wait of 0.02 s, the stub's fixedDeltaTime, lets the trigger's response run before
		// the asserts.
		Play.Do("wait 0.02");
		// Trap 12 hurts only after its attack animation. At 0.02 s the animation is playing and no
		// armor is lost yet, and the loss comes after a further 0.4 s.
		if (kind == typeof(Trap12Trigger) && outcome == "hurt")
		{
			Assert.True(trigger.GetComponent<Animation>().IsPlaying("chr_monster_attack"));
			Assert.Equal(armor, Player.self.attribute.Armor);
			Play.Do("wait 0.4");
		}

		// Only a "dead" outcome leaves the runner dead. Armor falls by exactly one only for
		// "hurt", so a kill leaves the armor count as it was; trap 05 with armor ends dead with
		// the same armor.
		Assert.Equal(outcome == "dead", Player.self.m_playerState == PlayerState.dead);
		Assert.Equal(outcome == "hurt" ? armor - 1 : armor, Player.self.attribute.Armor);
	}

	[Fact]
	public void ArmorLostPlaysTheHitShowsTheIconsAndChangesClothes()
	{
		// With these prefs the runner starts with two armor, as the later asserts of 1 and then 0
		// show.
		Play.StartRun(Play.NewPrefs(("20001_level", "1")));
		Material material = Play.Find("Player/santa/cloth").GetComponent<Renderer>().sharedMaterial;
		// Reads the stub Material's non-public textures dictionary to learn which texture the
		// cloth renderer shows; the same dictionary is read again after each hit.
		var textures = (System.Collections.Generic.Dictionary<string, Texture>)typeof(Material).GetField("textures", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(material);
		Assert.Equal("santa_clothes1", textures["_MainTex"].name);
		Play.Do("wait 0.5");
		Play.Place("trap 13", 10);
		Play.Do("wait 0.5");
		// The first trap 13 hit leaves one armor, plays the hit sound and hides the second armor
		// icon.
		Assert.Equal(1, Player.self.attribute.Armor);
		Assert.True(Play.Find("Player/santa/hit").GetComponent<AudioSource>().isPlaying);
		Assert.False(Play.Active("Panels/playPanel/armor2"));
		Play.Place("trap 13", 10);
		Play.Do("wait 0.5");
		// The second hit removes the last armor and swaps the clothes texture. The runner stays in
		// the normal state, because losing armor does not kill.
		Assert.Equal(0, Player.self.attribute.Armor);
		Assert.Equal("santa_clothes0", textures["_MainTex"].name);
		Assert.False(Play.Active("Panels/playPanel/armor1"));
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);
	}

	[Fact]
	public void PiecesLayPickupsAndTrapsByTheirTagsAndHandThemBack()
	{
		Play.Start();
		GameObject piece = Aside("level2_second_a");
		ObjectUtil objects = piece.GetComponent<ObjectUtil>();
		string[] pickups = { "item 01", "magnet", "invincible" };
		// Counts root transforms named by one of the tags that sit below y = 500, which is how the
		// test tells laid items apart from others.
		int Laid(string[] tags) => System.Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(Transform)), o => System.Array.IndexOf(tags, o.name) >= 0 && ((Transform)o).parent == null && ((Transform)o).position.y < 500).Length;
		// ShowTrap may lay no trap on a call, so it is called again, up to 20 times, until at
		// least one trap is laid.
		for (int i = 0; i < 20 && Laid(objects.activeTrapTags) == 0; i++) objects.ShowTrap();
		RoadManager.self.levelChangeCount = 30;
		// levelChangeCount is set before the Show calls run. With false, ShowCoins lays none of
		// the three pickup kinds.
		objects.ShowCoins(false);
		Assert.Equal(0, Laid(pickups));
		objects.ShowCoins(true);
		objects.ShowSkill(true);
		objects.ShowTreasure(true);
		Assert.True(Laid(objects.activeTrapTags) > 0);
		// Coins, skill and treasure together lay 16 pickups among item 01, magnet and invincible.
		Assert.Equal(16, Laid(pickups));
		// The treasure is named from the first daily goal in two digits; a goal of 5 gives "item
		// 05".
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(TreasureTrigger)), t => t.name == "item " + DailyOnLine.self.DailyMissionIndex1.ToString("D2"));
		// Deactivating the piece hands back every trap and pickup it laid, so both counts fall to
		// 0.
		piece.SetActive(false);
		Assert.Equal(0, Laid(objects.activeTrapTags));
		Assert.Equal(0, Laid(pickups));
	}

	[Theory]
	[InlineData("level1_first_a", "01")]
	[InlineData("level2_first_a", "08")]
	public void LowTrapsAreRaisedAndMarkedHighHalfTheTime(string pieceName, string number)
	{
		Play.Start();
		GameObject piece = Aside(pieceName);
		// The util and trigger types are looked up by number in the Game assembly, and dynamic
		// lets Init and Recycle be called without a compile-time type.
		dynamic util = Holder(piece.transform, Type.GetType("Trap" + number + "Util, Game"));
		Type kind = Type.GetType("Trap" + number + "Trigger, Game");
		int high = 0, low = 0;
		for (int i = 0; i < 20; i++)
		{
			util.Init("trap " + number);
			// Taking element 0 assumes a single live trigger of this kind, which is why Recycle
			// ends every round.
			Component trap = (Component)UnityEngine.Object.FindObjectsOfType(kind)[0];
			bool isHigh = (bool)kind.GetField("isHigh", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(trap);
			// A high trap sits at y = 5 and a low one at y = 0, so height and the isHigh flag must
			// agree on every draw.
			Assert.Equal(isHigh ? 5 : 0, trap.transform.position.y);
			if (isHigh) high++; else low++;
			util.Recycle();
		}
		// Over 20 draws, each side must turn up at least 4 times, so any split from 4–16 to 16–4
		// passes.
		Assert.True(high > 3 && low > 3);
	}

	[Fact]
	public void MovingObstaclesStartAndMove()
	{
		Play.StartRun();
		Play.Do("wait 0.5");
		// A long invincibility keeps the runner alive while it runs through all these traps, as
		// the last assert checks.
		Player.self.invincibleLastTime = 100;
		Transform stone = Play.Place("trap 05", 60).transform.Find("stone");
		Transform board = Play.Place("trap 10", 70).transform.Find("board");
		Transform stub = Play.Place("trap 11", 80).transform.Find("stub");
		Transform monster = Play.Place("trap 12", 55).transform.Find("monster");
		Transform saw = Play.Place("trap 04", 40).transform.Find("saw");
		Transform swing = Play.Place("trap 06", 40).transform.Find("swing");
		Transform door = Play.Place("trap 07", 40).transform.Find("door");
		Transform spines = Play.Place("trap 02", 40).transform.Find("spines");
		Transform stoneDoor = Play.Place("trap 09", 40).transform.Find("door");
		Transform closing = Play.Place("trap 08", 40).transform.Find("lStone");
		Transform coin = Play.Place("item 01", 300).transform;
		Vector3 stoneAt = stone.position, boardAt = board.position, monsterAt = monster.position;
		Quaternion sawAt = saw.localRotation, swingAt = swing.localRotation, coinAt = coin.localRotation;
		Vector3 doorAt = door.localPosition, spinesAt = spines.localPosition, stoneDoorAt = stoneDoor.position, closingAt = closing.position;
		// After 0.4 s the stone, the board and the stub have not moved yet, while the saw, swing,
		// doors, spines, closing stones and coin spin are already under way.
		Play.Do("wait 0.4");
		Assert.Equal(stoneAt, stone.position);
		Assert.Equal(boardAt, board.position);
		Assert.Equal(Quaternion.identity, stub.localRotation);
		Assert.NotEqual(sawAt, saw.localRotation);
		Assert.NotEqual(swingAt, swing.localRotation);
		Assert.NotEqual(doorAt, door.localPosition);
		Assert.NotEqual(spinesAt, spines.localPosition);
		Assert.NotEqual(stoneDoorAt, stoneDoor.position);
		Assert.NotEqual(closingAt, closing.position);
		Assert.NotEqual(coinAt, coin.localRotation);

		// At 1.9 s in all, the late starters have moved too. The stone has dropped more than 10,
		// the board has moved toward +x, the stub has turned and the monster is running closer to
		// the runner.
		Play.Do("wait 1.5");
		Assert.True(stone.position.y < stoneAt.y - 10);
		Assert.True(board.position.x > boardAt.x);
		Assert.NotEqual(Quaternion.identity, stub.localRotation);
		Assert.True(Vector3.Distance(monster.position, Runner) < Vector3.Distance(monsterAt, Runner));
		Assert.True(monster.GetComponent<Animation>().IsPlaying("chr_monster_run"));
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);
	}

	[Fact]
	public void TrapRidesItsSplineAndFireTurnsOnAtItsTrigger()
	{
		Play.Start();
		GameObject piece = Aside("level4_turn_a");
		piece.GetComponent<Trap03Util>().Init("trap 03");
		Transform path = piece.transform.Find("trapSpline");
		// A 0.1 s wait lets the trap be laid on its spline before the first trigger is looked up.
		Play.Do("wait 0.1");
		GameObject trap = ((Component)UnityEngine.Object.FindObjectsOfType(typeof(Trap03Trigger))[0]).gameObject;
		float x = trap.transform.position.x;
		Play.Do("wait 1");
		Assert.NotEqual(x, trap.transform.position.x);
		// The trap stays between the x of node0 and node1 and keeps node0's z to 3 decimals, so it
		// travels along x. InRange needs node0's x to be the lower bound.
		Assert.InRange(trap.transform.position.x, path.Find("node0").position.x, path.Find("node1").position.x);
		Assert.Equal(path.Find("node0").position.z, trap.transform.position.z, 3);

		GameObject fire = Aside("level3_turn_a");
		// OnTriggerEnter on fireStart is enough to activate the fire child; the runner never
		// touches it.
		fire.transform.Find("fireStart").SendMessage("OnTriggerEnter", Player.self.GetComponent<Collider>());
		Assert.True(fire.transform.Find("fire").gameObject.activeSelf);
	}

	[Fact]
	public void DeathPushesTheRagdollAsksReviveThenBanksAndStoresRecords()
	{
		Play.StartRun(Play.NewPrefs(("max_score", "100000"), ("total_distance", "995"), ("00000_amount", "10")));
		Play.Do("wait 0.5");
		Player.self.attribute.CurCoin += 3;
		Player.self.attribute.CurDistance = 12;
		// Sending OnTriggerEnter to the drop trigger kills the runner. After 0.1 s a ragdoll
		// Rigidbody is moving and the santa model is hidden.
		Play.Place("level4_turn_a", 0).transform.Find("drop").SendMessage("OnTriggerEnter", Player.self.GetComponent<Collider>());
		Play.Do("wait 0.1");
		Rigidbody ragdoll = UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody))[0] as Rigidbody;
		Assert.True(ragdoll.velocity.magnitude > 0);
		Assert.False(Play.Active("Player/santa"));

		Play.Do("wait 1.5");
		// The revive offer is logged as doCharge 5.
		Assert.Contains("PaymentJoy.doCharge 5", Engine.Log);
		// 10 stored crystals plus the 3 gathered in this run make 13.
		Assert.Equal(13, PersistValues.self.CryStal);
		// The stored best score of 100000 is kept. The other records take this run's 3 coins and
		// 12 distance, and the total distance grows from 995 + 12 to 1007.
		Assert.Equal(100000, PersistValues.self.MaxScore);
		Assert.Equal(3, PersistValues.self.MaxCoin);
		Assert.Equal(12, PersistValues.self.MaxDistance);
		Assert.Equal(1007, PersistValues.self.TotalDistance);
		Assert.Equal(1, PersistValues.self.PlayTime);
		// Only the first of these two achievements is reported as complete after this run.
		Assert.Contains("Social: achievement 30001christmas 100%", Engine.Log);
		Assert.DoesNotContain("Social: achievement 30101christmas 100%", Engine.Log);
		string show = Play.Do("show");
		Assert.StartsWith("panels: Book failPanel", show);
		Assert.Contains("failPanel/crystalLabel: 3", show);
		Assert.Contains("failPanel/distanceLabel: 12", show);
		Assert.False(Play.Active("Panels/dailyRewardPanel"));
	}

	[Fact]
	public void DailyRewardShowsOnTheFailPanelWhenDue()
	{
		Play.StartRun(Play.NewPrefs());
		// Setting DailyMissionComplete to 7 before the death makes the daily reward due.
		DailyOnLine.self.DailyMissionComplete = 7;
		Play.Do("wait 0.5");
		Player.self.Dead(true);
		Play.Do("wait 1.5");
		Assert.True(Play.Active("Panels/dailyRewardPanel"));
		// Showing the daily reward adds one of item 20010 and clears FirstPlayToday.
		Assert.Equal(1, ConsumerItem.GetAmountById("20010"));
		Assert.Equal(0, DailyOnLine.self.FirstPlayToday);
	}

	[Fact]
	public void AfterARunRestartReturnOrReviveAfterACountdown()
	{
		Play.StartRun();
		Play.Do("wait 0.5");
		Player.self.Dead(true);
		Play.Do("wait 1.5\nsend Panels/failPanel ClickRestart");
		// Restart goes to the choose panel and puts the runner back at the origin.
		Assert.StartsWith("panels: Book choosePanel", Play.Do("show"));
		Assert.Equal(Vector3.zero, Runner);

		Play.Do("send PanelManager ClickPlay\nwait 0.5");
		Player.self.Dead(true);
		Play.Do("wait 1.5\nsend Panels/failPanel ReturnToMain");
		Assert.StartsWith("panels: Book mainPanel", Play.Do("show"));

		Play.Do("send PanelManager ClickStart\nsend PanelManager ClickPlay");
		// The third run turns left until it passes x = -40, within the limit of 15.
		Assert.True(Play.RunTurningLeft(() => Runner.x < -40, 15));
		Play.Do("wait 0.5");
		Player.self.Dead(true);
		Play.Do("wait 1.5\nsend Panels/failPanel Revive");
		Assert.Equal("3", Play.Label("Panels/playPanel/countDownLabel"));
		// Revive starts a countdown at "3" with the runner back at x = -30, facing -x.
		Assert.Equal(-30, Runner.x, 1);
		Assert.Equal(-Vector3.right, Player.self.GetForwardDirection());
		Play.Do("wait 1.5");
		Assert.Equal("2", Play.Label("Panels/playPanel/countDownLabel"));
		// The runner stays in the dead state while the countdown runs.
		Assert.Equal(PlayerState.dead, Player.self.m_playerState);
		Play.Do("wait 1.6");
		Assert.False(Play.Active("Panels/playPanel/countDownLabel"));
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);
		// At 3.1 s after the revive the countdown is gone and the runner runs again with 4 to 5 s
		// of invincibility left.
		Assert.InRange(Player.self.invincibleLastTime, 4, 5);
	}

	[Fact]
	public void PauseOnlyWhileRunningStopsTheRunnerUntilTheCountdownEnds()
	{
		Play.Start();
		// ShowPause before a run has started opens nothing.
		Play.Do("send PanelManager ShowPause");
		Assert.False(Play.Active("Panels/pausePanel"));
		Play.Do("send PanelManager ClickStart\nsend PanelManager ClickPlay\nwait 4\nsend PanelManager ShowPause");
		Assert.True(Play.Active("Panels/pausePanel"));
		// The pause panel shows the current score cut to an int.
		Assert.Equal("" + (int)Player.self.attribute.CurScore, Play.Label("Panels/pausePanel/scoreLabel"));
		Vector3 at = Runner;
		Play.Do("wait 1");
		Assert.Equal(at, Runner);

		// Resume does not move the runner at once: 1.5 s later the countdown reads "2" and the
		// position is unchanged, and only after it ends does z grow.
		Play.Do("send PanelManager ResumeGame\nwait 1.5");
		Assert.Equal("2", Play.Label("Panels/playPanel/countDownLabel"));
		Assert.Equal(at, Runner);
		Play.Do("wait 1.7");
		Assert.True(Runner.z > at.z);
	}

	[Fact]
	public void TrialAsksActivationAfter15SecondsAndUnpaidGoesBackToMain()
	{
		Play.StartRun();
		// The activation request, logged as doCharge 1, is not made at 14.9 s but is made by 15.05
		// s, and the runner is then disabled.
		Play.Do("wait 14.9");
		Assert.DoesNotContain("PaymentJoy.doCharge 1", Engine.Log);
		Play.Do("wait 0.15");
		Assert.Contains("PaymentJoy.doCharge 1", Engine.Log);
		Assert.False(Player.self.enabled);
		Play.Do("wait 1");
		Assert.StartsWith("panels: Book mainPanel", Play.Do("show"));
		// Without payment the run ends on the main panel and isPayVersion is not stored as "1".
		Assert.NotEqual("1", Play.Stored("isPayVersion"));

		Play.Do("send PanelManager ClickStart\nsend PanelManager ClickPlay\nwait 10\nsend PanelManager ShowConfirmExit\nsend Panels/confirmExitPanel Confirm\nwait 10");
		// Another 10 s run, an exit and 10 s on the menu add no second request, so the log holds
		// exactly one.
		Assert.Single(Engine.Log.FindAll(l => l == "PaymentJoy.doCharge 1"));
	}

	[Fact]
	public void TrialPaidStoresTheFlagAndTheRunGoesOn()
	{
		string prefs = Play.NewPrefs();
		Play.Paid(() =>
		{
			Play.StartRun(prefs);
			// RunTurningLeft returns false here because the runner never leaves the normal state
			// within 16 s.
			Assert.False(Play.RunTurningLeft(() => Player.self.m_playerState != PlayerState.normal, 16));
		});
		// Payment stores isPayVersion as "1".
		Assert.Equal("1", Play.Stored("isPayVersion"));
		Assert.True(Player.self.enabled);
		Assert.Equal(PlayerState.normal, Player.self.m_playerState);

		// A new run on the same prefs passes 16 s with no activation request in the log.
		Play.StartRun(prefs);
		Play.RunTurningLeft(() => false, 16);
		Assert.DoesNotContain("PaymentJoy.doCharge 1", Engine.Log);
	}
}
