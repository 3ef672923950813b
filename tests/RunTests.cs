/*
 * Plays whole runs through the Play helpers and also calls RoadManager directly, then checks
 * movement, turning, road laying, road choice, pickups, guided sections, camera stages and
 * tutorial hints. Each run test starts with Play.Start or Play.StartRun, which loads the scene
 * afresh on a prefs file. It then advances time with "wait", key, swipe and tilt commands, or with
 * Play.Until and Play.RunTurningLeft, and reads state from Player.self, smoothfollow.self,
 * RoadManager.self and scene objects found by path. The road-choice tests call
 * RoadManager.generateNextRoad straight after reset, one batch per call, without running the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Read afresh on each use, so two reads either side of a "wait" give the distance covered in
	/// that time.
	/// </summary>
	static Vector3 Runner { get { return Player.self.transform.position; } }

	/// <summary>The piece of that name laid on the road (the pool's warm-up copies wait far off).</summary>
	static RoadUtil Laid(string name)
	{
		// Of all RoadUtil objects named so, takes the first whose y is below 500, skipping copies
		// held higher. The as cast turns Array.Find's null into a null RoadUtil when nothing
		// matches.
		return System.Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(RoadUtil)), r => r.name == name && ((RoadUtil)r).transform.position.y < 500) as RoadUtil;
	}

	[Fact]
	public void RunnerRunsSpeedsUpAndShowsFiguresArmorAndBoards()
	{
		Play.StartRun(Play.NewPrefs(("20001_level", "2")));
		float z = Runner.z;
		// Two seconds at the starting pace must cover 55 to 65 units of z, about 27.5 to 32.5 per
		// second on average.
		Play.Do("wait 2");
		Assert.InRange(Runner.z - z, 55, 65);
		smoothfollow.self.SetCurAttribute(3);
		z = Runner.z;
		Play.Do("wait 0.2");
		// After SetCurAttribute(3), 0.2 seconds must cover 9 to 11 units, about 45 to 55 per
		// second.
		Assert.InRange(Runner.z - z, 9, 11);
		smoothfollow.self.SetCurAttribute(4);
		Assert.True(Player.self.playTime > 1);
		Assert.True(Player.self.attribute.CurDistance > 0);
		Assert.Equal("" + (int)Player.self.attribute.CurScore, Play.Label("Panels/playPanel/scoreLabel"));
		// With 20001_level stored as 2, the run has 3 armor, so the armor3 icon shows and armor4
		// stays hidden.
		Assert.Equal(3, Player.self.attribute.Armor);
		Assert.True(Play.Active("Panels/playPanel/armor3"));
		Assert.False(Play.Active("Panels/playPanel/armor4"));

		// Setting the distance just under 500 and waiting 0.1 seconds carries it past 500, which
		// brings up the board reading "500". The board is gone 4.5 seconds later.
		Player.self.attribute.CurDistance = 499.99f;
		Play.Do("wait 0.1");
		Assert.True(Play.Active("Panels/playPanel/distanceBoard"));
		Assert.Equal("500", Play.Label("Panels/playPanel/distanceBoard/boardLabel"));
		Play.Do("wait 4.5");
		Assert.False(Play.Active("Panels/playPanel/distanceBoard"));
	}

	[Fact]
	public void KeysAndSwipesJumpSlideAndTurnAndTiltMovesAgainstTheWalls()
	{
		Play.StartRun();
		Play.Do("wait 1\nkey W\nwait 0.2");
		Assert.True(Runner.y > 5);
		Play.Do("wait 1");
		// The precision argument 1 compares after rounding to one decimal place, so the runner
		// must be back on the ground within 0.05.
		Assert.Equal(0, Runner.y, 1);
		Play.Do("swipe down\nwait 0.1");
		Assert.True(Player.self.downLastTime > 0);
		Assert.True(Play.Find("Player/santa").GetComponent<Animation>().IsPlaying("slide"));

		Play.Do("tilt 1\nwait 1");
		// A full tilt held for a second stops between 17 and 18.01, so x is held at about 18.
		// Tilting the other way mirrors this to about -18.
		Assert.InRange(Runner.x, 17, 18.01f);
		Play.Do("tilt -1\nwait 1");
		Assert.InRange(Runner.x, -18.01f, -17);
		Play.Do("tilt 0");

		// Past z 185 a swipe right is taken at the turn, and two seconds later the runner heads
		// along +x.
		Assert.True(Play.Until(() => Runner.z > 185));
		Play.Do("swipe right\nwait 2");
		Assert.Equal(Vector3.right, Player.self.GetForwardDirection());
		Assert.True(Runner.x > 10);
	}

	[Fact]
	public void TurnWaitsForTheBoxWithinASecondOfTheSwipe()
	{
		Play.StartRun();
		// Pressing A at z 140 is too early to reach a turn box, so no turn happens and the runner
		// dies within 5 seconds, still facing +z.
		Assert.True(Play.Until(() => Runner.z > 140));
		Play.Do("key A");
		Assert.True(Play.Until(() => Player.self.m_playerState == PlayerState.dead, 5));
		Assert.Equal(Vector3.forward, Player.self.GetForwardDirection());

		Play.StartRun();
		Assert.True(Play.Until(() => Runner.z > 185));
		Play.Do("key A");
		Assert.Equal(Vector3.forward, Player.self.GetForwardDirection());
		// Pressed at z 185, the turn is held and not applied at once. It is then taken within a
		// second, at a z between 209 and 212.
		Assert.True(Play.Until(() => Player.self.GetForwardDirection() != Vector3.forward, 1));
		Assert.InRange(Runner.z, 209, 212);
	}

	[Fact]
	public void PassingAnEndTriggerLaysTheNextStreetAtTheSideTakenAndRecyclesTheOldest()
	{
		Play.StartRun();
		Vector3 side1 = Laid("tutorial_1").GetComponent<StreetUtil>().side1.position;
		Assert.True(Play.RunTurningLeft(() => Laid("tutorial_3") != null, 20));
		// The road whose start point equals tutorial_1's side1 must be tutorial_2. This shows the
		// street after a left turn is laid at that side, and tutorial_3 then follows on from
		// tutorial_2's next position.
		RoadUtil side = System.Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(RoadUtil)), r => ((RoadUtil)r).m_start.position == side1) as RoadUtil;
		Assert.Equal("tutorial_2", side.name);
		Assert.Equal(side.getNextPosition(), Laid("tutorial_3").m_start.position);
		Assert.False(Play.Active("StartRoad"));

		GameObject first = Laid("tutorial_1").gameObject;
		// The run goes on inside Play.Paid until tutorial_1 is turned off. It must then sit under
		// the pool's transform again, with no engine errors logged along the way.
		Play.Paid(() => Assert.True(Play.RunTurningLeft(() => !first.activeSelf, 40)));
		Assert.Equal(ObjectPool.self.transform, first.transform.parent);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void RoadsStartWithTutorialPiecesAndWithoutThePayFlagChangeOnlyToLevel3()
	{
		Play.Start();
		RoadManager roads = RoadManager.self;
		roads.reset();
		// Each call yields the tags of one batch from generateNextRoad, in order.
		List<string> Next()
		{
			List<NewRoadInfo> infos = new List<NewRoadInfo>();
			roads.generateNextRoad(infos);
			return infos.ConvertAll(i => i.Tag);
		}
		Assert.Equal(new[] { "tutorial_1", "tutorial_2" }, Next());
		Assert.Equal("tutorial_3", Next()[0]);
		// The third batch holds only level4_turn_ pieces. The fourth begins with level4_to,
		// scene_connect and scene_to3, and every later batch checked holds only level3_ pieces.
		Assert.All(Next(), t => Assert.StartsWith("level4_turn_", t));
		Assert.Equal(new[] { "level4_to", "scene_connect", "scene_to3" }, Next().GetRange(0, 3));
		for (int i = 0; i < 40; i++)
		{
			Assert.All(Next(), t => Assert.StartsWith("level3_", t));
		}
	}

	[Fact]
	public void ASkillComesEvery200StepsAndOneTreasurePerRun()
	{
		Play.Start();
		RoadManager roads = RoadManager.self;
		roads.reset();
		int steps = 0, treasures = 0, skills = 0;
		for (int street = 0; street < 40; street++)
		{
			List<NewRoadInfo> infos = new List<NewRoadInfo>();
			roads.generateNextRoad(infos);
			foreach (NewRoadInfo info in infos)
			{
				// Counts steps per piece: scene_ pieces 0, tutorial and level4_turn pieces 30, all
				// others 10. For example, tutorial_1, tutorial_2 and tutorial_3 bring the count to
				// 90.
				steps += info.Tag.StartsWith("scene_") ? 0 : info.Tag.StartsWith("level4_turn") || info.Tag.StartsWith("tutorial") ? 30 : 10;
				// The piece that brings the count to 200 or more must carry a skill or the
				// treasure, and no other piece may. The count then starts again from 0.
				Assert.Equal(steps >= 200, info.ShowSkill || info.ShowTreasure);
				if (steps >= 200) steps = 0;
				treasures += info.ShowTreasure ? 1 : 0;
				skills += info.ShowSkill ? 1 : 0;
			}
		}
		// Across all 40 batches there is exactly one treasure, and more than three skills.
		Assert.Equal(1, treasures);
		Assert.True(skills > 3);
	}

	[Fact]
	public void PickupsCountCoinsDoubledPullWithTheMagnetAndUnlockTreasures()
	{
		Play.StartRun(Play.NewPrefs(("20008_amount", "1"), ("20002_level", "3"), ("20005_level", "2")));
		Play.Do("wait 0.5");
		// A single "item 01" placed in the path raises CurCoin to 2, and the score rises by at
		// least 2.
		Play.Place("item 01", 15);
		float score = Player.self.attribute.CurScore;
		Play.Do("wait 1");
		Assert.Equal(2, Player.self.attribute.CurCoin);
		Assert.True(Player.self.attribute.CurScore >= score + 2);

		// A coin 15 units to the side is not picked up without the magnet and stays active.
		GameObject missed = Play.Place("item 01", 20, 15);
		Play.Do("wait 1");
		Assert.True(missed.activeSelf);
		Play.Place("magnet", 10);
		Play.Do("wait 0.5");
		// Half a second after the pickup, magnetLastTime reads between 14 and 15.
		Assert.InRange(Player.self.magnetLastTime, 14, 15);
		Assert.True(Play.Active("Player/magnet"));
		// The same side offset as the missed coin, now with the magnet on, is pulled in and brings
		// the coins to 4.
		Play.Place("item 01", 25, 15);
		Play.Do("wait 1.5");
		Assert.Equal(4, Player.self.attribute.CurCoin);

		Play.Place("invincible", 10);
		Play.Do("wait 0.5");
		Assert.InRange(Player.self.invincibleLastTime, 10, 11);
		Player.self.attribute.Energy = 50;
		Play.Place("item 02", 10);
		Play.Do("wait 0.5");
		Assert.Equal(70, Player.self.attribute.Energy);

		Play.Place("item 07", 10);
		Play.Do("wait 0.5");
		// The "item 07" pickup takes CurTreasure to 3 and unlocks treasure 40007. It also
		// completes a daily mission, and "show" then lists it on its first output line.
		Assert.Equal(1, TreasureItem.CurTreasure - 2);
		Assert.Equal(1, new TreasureItem { id = "40007" }.Unlocked);
		Assert.True(DailyOnLine.self.DailyMissionComplete >= 1);
		Assert.Contains("dailyMission", Play.Do("show").Split('\n')[0]);
	}

	[Fact]
	public void GuidedSectionCarriesTheRunnerAlongItsSplineWithinItsWidth()
	{
		Play.Paid(() =>
		{
			Play.StartRun();
			Assert.True(Play.RunTurningLeft(() => Player.self.autoNavigation, 40));
			Transform piece = Player.self.naviSpline.transform.parent;
			// Gives the runner's position in the guided piece's own frame, so its x is the
			// sideways offset and its z the progress along the piece.
			Vector3 Local() => piece.InverseTransformPoint(Runner);
			Vector3 camera = Play.Find("CameraRig").transform.position;
			Play.Do("key W\nwait 0.1");
			Assert.True(Runner.y > 3);
			Assert.True(Player.self.naviLookPoint.y < Runner.y);
			Play.Do("tilt -1\nwait 0.6");
			Assert.InRange(Local().x, -26.01f, -10);
			Assert.True(Play.Until(() => Local().z > 55, 3));
			Assert.Equal(1.5f, Player.self.naviAcceleration);
			// By local z 55 a jump no longer lifts the runner, who stays guided and on the ground.
			// Guidance ends between local z 68 and 88.
			Play.Do("tilt 0\nkey W\nwait 0.1");
			Assert.True(Player.self.autoNavigation);
			Assert.Equal(0, Runner.y, 1);
			Assert.True(Play.Until(() => !Player.self.autoNavigation, 3));
			Assert.InRange(Local().z, 68, 88);
			Assert.NotEqual(camera, Play.Find("CameraRig").transform.position);
		});
	}

	[Fact]
	public void CameraWandersThenFollowsAndStagesChangeFogSkyJumpAndSounds()
	{
		Play.Paid(() =>
		{
			Play.StartRun();
			Assert.True(Play.Find("Music/start").GetComponent<AudioSource>().isPlaying);
			Assert.False(Play.Find("Music/background").GetComponent<AudioSource>().isPlaying);
			Play.Do("wait 2.5");
			Assert.True(Play.Find("Music/background").GetComponent<AudioSource>().isPlaying);
			Vector3 behind = Runner - Play.Find("CameraRig").transform.position;
			Assert.InRange(behind.z, 30, 40);

			Assert.True(Play.Find("Music/water").GetComponent<AudioSource>().isPlaying);
			Assert.True(Play.Active("Sky"));
			// Runs turning left until the forest stage begins, then until the camera shift reaches
			// -30, then until the stage leaves the forest.
			Assert.True(Play.RunTurningLeft(() => smoothfollow.self.curAttribute == smoothfollow.self.forestAttribute, 80));
			Assert.True(Play.Active("Sky"));
			Assert.True(Play.RunTurningLeft(() => smoothfollow.self.targetShift != 0, 10));
			Assert.Equal(-30, smoothfollow.self.targetShift);
			Assert.True(Play.RunTurningLeft(() => smoothfollow.self.curAttribute != smoothfollow.self.forestAttribute, 20));
			int level = Player.self.curLevel;
			Assert.Contains(level, new[] { 1, 2, 3 });
			Assert.False(Play.Active("Sky"));
			// When the stage changes, its jump speed is copied to the player. Three seconds later,
			// the fog red and the camera far plane match the stage's values.
			Assert.Equal(smoothfollow.self.curAttribute.jumpSpeed, Player.self.jumpSpeed);
			Play.Do("wait 3");
			Assert.Equal(smoothfollow.self.curAttribute.fogColor.r, RenderSettings.fogColor.r, 2);
			Assert.Equal(smoothfollow.self.curAttribute.cameraFarValue, Play.Find("Main Camera").GetComponent<Camera>().farClipPlane, 0);
			// The fire sound plays exactly when the new level is 3.
			Assert.Equal(level == 3, Play.Find("Music/fire").GetComponent<AudioSource>().isPlaying);
		});
	}

	[Fact]
	public void TutorialHintsShowOnceEver()
	{
		string prefs = Play.NewPrefs();
		Play.StartRun(prefs);
		Assert.True(Play.Until(() => Play.Active("Panels/playPanel/tutorial/tiltTur"), 6));
		Assert.Equal("1", Play.Stored("tutorial_tilt"));
		Play.Do("wait 2.1");
		Assert.False(Play.Active("Panels/playPanel/tutorial/tiltTur"));
		Assert.True(Play.Until(() => Play.Active("Panels/playPanel/tutorial/turnTur"), 2));

		// A second run on the same prefs file shows neither hint within 7 seconds, so Until
		// returns false.
		Play.StartRun(prefs);
		Assert.False(Play.Until(() => Play.Active("Panels/playPanel/tutorial/tiltTur") || Play.Active("Panels/playPanel/tutorial/turnTur"), 7));
	}
}
