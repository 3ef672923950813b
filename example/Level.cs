// The level: the start road, MapManager, RoadManager and ObjectPool with a prefab for every road
// piece, pickup and trap that the code asks for by name. Pieces are made from two shapes: a straight
// stretch, and a stretch ending in a junction whose arms lead left (side1, end1) and right (side2,
// end2), with a wall ahead.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	/// <summary>
	/// Road width, straight length and junction arm length, in world units.
	/// </summary>
	const float Width = 40, Length = 100, Arm = 20;

	/// <summary>
	/// Trap tags for levels 1 to 3 are at index level-1. Index 3 holds the tags for the level 4
	/// junctions.
	/// </summary>
	static readonly string[][] levelTraps =
	{
		new[] { "trap 01", "trap 02", "trap 05", "trap 13" },
		new[] { "trap 04", "trap 06", "trap 07", "trap 08", "trap 14" },
		new[] { "trap 09", "trap 10", "trap 11", "trap 12", "trap 15" },
		new[] { "trap 03" },
	};

	static void BuildLevel(Player player)
	{
		GameObject startRoad = Obj("StartRoad");
		// The start road runs from z -20 to 120, and StartPoint marks z 100 on it.
		Floor(startRoad, -20, Length + 20);
		player.startRoad = startRoad.transform;
		GameObject startPoint = At(Obj("StartPoint"), new Vector3(0, 0, Length));
		Obj("MapManager").AddComponent<MapManager>().startPoint = startPoint.transform;

		List<GameObject> prefabs = new List<GameObject>();
		RoadManager roads = Obj("RoadManager").AddComponent<RoadManager>();
		// Level L and kind k go in slot (L-1)*4+k, so level 2 "first" is slot 5. Each slot holds
		// the _a and _b variants.
		string[][] names = new string[12][];
		for (int level = 1; level <= 3; level++)
		{
			string[] kinds = { "turn", "first", "second", "third" };
			for (int k = 0; k < kinds.Length; k++)
			{
				names[(level - 1) * 4 + k] = new string[2];
				for (int v = 0; v < 2; v++)
				{
					// For example "level3_second_b".
					string name = "level" + level + "_" + kinds[k] + "_" + (char)('a' + v);
					names[(level - 1) * 4 + k][v] = name;
					// "turn" pieces are junctions and the other kinds are straights. Both draw
					// traps from that level's tags.
					prefabs.Add(k == 0 ? Junction(name, levelTraps[level - 1]) : Straight(name, levelTraps[level - 1]));
				}
			}
		}
		// These fields take piece names, while turn4 and tutorial below take the prefab objects
		// themselves.
		roads.turn1 = names[0]; roads.first1 = names[1]; roads.second1 = names[2]; roads.third1 = names[3];
		roads.turn2 = names[4]; roads.first2 = names[5]; roads.second2 = names[6]; roads.third2 = names[7];
		roads.turn3 = names[8]; roads.first3 = names[9]; roads.second3 = names[10]; roads.third3 = names[11];
		roads.turn4 = new GameObject[3];
		for (int v = 0; v < 3; v++)
		{
			roads.turn4[v] = Junction("level4_turn_" + (char)('a' + v), levelTraps[3]);
			prefabs.Add(roads.turn4[v]);
		}
		roads.tutorial = new GameObject[3];
		for (int v = 0; v < 3; v++)
		{
			// Tutorial pieces are tutorial_1 to tutorial_3 and have no traps. Decorate gives hints
			// only to the first two.
			roads.tutorial[v] = Junction("tutorial_" + (v + 1), null);
			prefabs.Add(roads.tutorial[v]);
		}
		roads.level1to2 = "level1_to2";
		roads.level2to3 = "level2_to3";
		roads.level3to2 = "level3_to2";
		roads.level4to = "level4_to";
		// The level change pieces are junctions without traps.
		foreach (string name in new[] { roads.level1to2, roads.level2to3, roads.level3to2, roads.level4to })
		{
			prefabs.Add(Junction(name, null));
		}
		prefabs.Add(Straight("scene_connect", null));
		// scene_to1 to scene_to4 are straights; Decorate reads the stage number from the last
		// character of the name.
		for (int level = 1; level <= 4; level++)
		{
			prefabs.Add(Straight("scene_to" + level, null));
		}

		ObjectPool pool = Obj("ObjectPool").AddComponent<ObjectPool>();
		// Pickups item 01 to item 30 go into the pool, followed by the two skills and traps 01 to
		// 15.
		for (int i = 1; i <= 30; i++)
		{
			prefabs.Add(Item(i));
		}
		prefabs.Add(Skill("magnet").gameObject);
		prefabs.Add(Skill("invincible").gameObject);
		for (int i = 1; i <= 15; i++)
		{
			prefabs.Add(Trap(i));
		}
		pool.prefabs = prefabs.ToArray();
		// This calls Item(1) a second time, so coinPrefab is its own prefab, separate from the
		// item 01 in the prefabs array.
		pool.coinPrefab = Item(1);
	}

	// ---------------------------------------------------------------- road pieces

	/// <summary>A floor from z0 to z1 between two side walls.</summary>
	static void Floor(GameObject piece, float z0, float z1)
	{
		// The floor's top is at y 0 (centre -0.5, height 1). The 2-wide walls sit just outside the
		// road, at x ±21.
		Box(Obj("floor", piece), new Vector3(0, -0.5f, (z0 + z1) / 2), new Vector3(Width, 1, z1 - z0), false);
		Box(Obj("wallLeft", piece), new Vector3(-Width / 2 - 1, 10, (z0 + z1) / 2), new Vector3(2, 20, z1 - z0), false);
		Box(Obj("wallRight", piece), new Vector3(Width / 2 + 1, 10, (z0 + z1) / 2), new Vector3(2, 20, z1 - z0), false);
	}

	/// <summary>The parts every piece has: its utilities, start and end points, floor, coins, anchors and traps.</summary>
	static GameObject Piece(string name, string[] traps, Vector3 end, float endYaw)
	{
		GameObject piece = Obj(name);
		RoadUtil road = piece.AddComponent<RoadUtil>();
		// The start point is the piece's origin; the end point and its yaw come from the caller.
		road.m_start = Obj("start", piece).transform;
		road.m_end = At(Obj("end_point", piece), end, endYaw).transform;
		piece.AddComponent<StreetUtil>().myRoadUtil = road;
		ObjectUtil objects = piece.AddComponent<ObjectUtil>();
		// There are two coin lanes at x 0 and 12, each a spline with nodes at z 15, 50 and 85.
		objects.coin = Obj("coins", piece);
		for (int lane = 0; lane < 2; lane++)
		{
			GameObject spline = Obj("coinSpline" + lane, objects.coin);
			spline.AddComponent<SplineController>();
			for (int n = 0; n < 3; n++)
			{
				At(Obj("node" + n, spline), new Vector3(lane * 12, 0, 15 + n * 35));
			}
		}
		objects.skill = Obj("anchors", piece);
		// The skill anchors are 2 above the floor at z 40 and 80.
		At(Obj("anchor0", objects.skill), new Vector3(0, 2, 40));
		At(Obj("anchor1", objects.skill), new Vector3(0, 2, 80));
		Floor(piece, 0, Length);
		// A 400x400 trigger 40 below the floor catches a runner who falls anywhere near the piece.
		Box(Obj("fall", piece), new Vector3(0, -40, Length / 2), new Vector3(400, 10, 400), true).gameObject.AddComponent<FallTrigger>();
		// A canHit trigger right at the start of every piece, at z 2.
		Across<CanHitTrigger>(piece, "canHit", 2).canHit = true;
		AddTraps(piece, objects, traps);
		Decorate(piece);
		// The prefab is made here. Junction then adds its arm parts to the returned object.
		return Engine.MakePrefab(piece);
	}

	/// <summary>A trigger box across the road at z, holding component T.</summary>
	static T Across<T>(GameObject piece, string name, float z, float depth = 4, float width = Width) where T : Component
	{
		GameObject go = At(Obj(name, piece), new Vector3(0, 0, z));
		// The box is centred at y 10 and 20 high, so it spans from the floor up to y 20. By
		// default it is 4 deep and as wide as the road.
		Box(go, new Vector3(0, 10, 0), new Vector3(width, 20, depth), true);
		return go.AddComponent<T>();
	}

	/// <summary>The props of particular pieces: tutorial hints, guided sections, stage changes.</summary>
	static void Decorate(GameObject piece)
	{
		string name = piece.name;
		if (name == "tutorial_1" || name == "tutorial_2")
		{
			// tutorial_1 hints tilt at z 20 and turn at z 70; tutorial_2 hints jump and slide at
			// the same places.
			TutorialType[] types = name == "tutorial_1" ? new[] { TutorialType.tilt, TutorialType.turn } : new[] { TutorialType.jump, TutorialType.slide };
			for (int i = 0; i < 2; i++)
			{
				TutorialTrigger hint = Across<TutorialTrigger>(piece, "tutorial" + i, 20 + i * 50);
				hint.type = types[i];
				hint.tutorialKey = "tutorial_" + types[i];
			}
		}
		else if (name.StartsWith("level4_turn"))
		{
			// A guided section: the runner rides naviSpline from z 10 to 80, faster and without
			// jumps after z 50, and takes control back at its end.
			GameObject path = Obj("naviSpline", piece);
			SplineController spline = path.AddComponent<SplineController>();
			spline.duration = 2.5f;
			float[] xs = { 0, 6, -6, 0 };
			for (int n = 0; n < xs.Length; n++)
			{
				// Node z values step by 70/3: 10, 33.3, 56.7 and 80. The x values weave 0, 6, -6,
				// 0.
				At(Obj("node" + n, path), new Vector3(xs[n], 0, 10 + n * 70 / 3f));
			}
			// This wider floor spans x -32 to 32, beyond the normal road, under the weaving path.
			Box(Obj("wideFloor", piece), new Vector3(0, -0.5f, Length / 2), new Vector3(Width + 24, 1, Length), false);
			// The enter trigger at z 7 comes just before the spline's first node at z 10.
			CanHitTrigger enter = Across<CanHitTrigger>(piece, "naviEnter", 7);
			enter.autoNavigation = true;
			enter.spline = spline;
			// The pace trigger is 60 wide, wider than the road, so the runner cannot pass beside
			// it.
			SplineAcceleration pace = Across<SplineAcceleration>(piece, "naviPace", 50, 4, 60);
			pace.acceleration = 1.5f;
			// A drop beside the path: a runner tilted far right there falls.
			Box(At(Obj("drop", piece), new Vector3(32, 0, 38)), new Vector3(0, 10, 0), new Vector3(16, 20, 14), true).gameObject.AddComponent<NaviJumpTrigger>();
			Across<CanHitTrigger>(piece, "naviLeave", 80, 16, 60).canHit = true;
		}
		else if (name.StartsWith("level3_turn"))
		{
			GameObject fx = Obj("fire", piece, false);
			Across<RenderUtil>(piece, "fireStart", 10).fxObjs = new[] { fx };
		}
		else if (name.Contains("_third_"))
		{
			// A pillar on the right of the road.
			Box(At(Obj("pillar", piece), new Vector3(14, 0, 90)), new Vector3(0, 10, 0), new Vector3(8, 20, 4), true).gameObject.AddComponent<DeadTrigger>().hurtArmor = true;
		}
		else if (name == "scene_connect")
		{
			// Level 0 is the forest stage.
			Across<LevelTrigger>(piece, "forest", 5).level = 0;
			Across<AroundController>(piece, "around", 50).shift = -30;
		}
		else if (name.StartsWith("scene_to"))
		{
			// The stage comes from the last character: "scene_to3" gives '3' - '0' = 3.
			Across<CameraTrigger>(piece, "stage", 5).toLevel = name[name.Length - 1] - '0';
		}
	}

	static GameObject Straight(string name, string[] traps)
	{
		// A straight ends at z 100, facing straight ahead.
		return Piece(name, traps, new Vector3(0, 0, Length), 0);
	}

	static GameObject Junction(string name, string[] traps)
	{
		// The arm ends sit at x = ±(20 + 20) = ±40 and z = 100 + 20 = 120, the middle of the
		// crossing.
		Vector3 left = new Vector3(-Width / 2 - Arm, 0, Length + Width / 2);
		Vector3 right = new Vector3(Width / 2 + Arm, 0, Length + Width / 2);
		// The piece's m_end is the left arm end, facing -90.
		GameObject piece = Piece(name, traps, left, -90);
		StreetUtil street = piece.GetComponent<StreetUtil>();
		street.side1 = At(Obj("side1", piece), left, -90).transform;
		street.side2 = At(Obj("side2", piece), right, 90).transform;
		// The crossing floor is 80 wide and spans z 100 to 140. The wall ahead stands just past
		// it, at z 141.
		Box(Obj("cross", piece), new Vector3(0, -0.5f, Length + Width / 2), new Vector3(Width + 2 * Arm, 1, Width), false);
		Box(Obj("wallAhead", piece), new Vector3(0, 15, Length + Width + 1), new Vector3(Width + 2 * Arm, 30, 2), false);
		GameObject turn = At(Obj("turn_both", piece), new Vector3(0, 0, Length + Width / 2));
		turn.tag = "turn box";
		// With its -20 offset the turn box covers z 80 to 120, the last stretch before and into
		// the crossing.
		Box(turn, new Vector3(0, 10, -Width / 2), new Vector3(Width, 20, Width), true);
		for (int side = 1; side <= 2; side++)
		{
			// The end triggers sit at x -30 and 30, halfway out along each arm, and each is 10
			// wide.
			float x = (side == 1 ? -1 : 1) * (Width / 2 + Arm / 2);
			GameObject end = At(Obj("end" + side, piece), new Vector3(x, 0, Length + Width / 2));
			end.tag = "end";
			Box(end, new Vector3(0, 10, 0), new Vector3(Arm / 2, 20, Width), true);
			end.AddComponent<RoadTriggerUtil>();
			// The revive point faces outward along its arm.
			At(Obj("revive", end), Vector3.zero, side == 1 ? -90 : 90);
		}
		return piece;
	}

	/// <summary>The trap tags a piece may draw, each with its util and two positions on the road.</summary>
	static void AddTraps(GameObject piece, ObjectUtil objects, string[] traps)
	{
		// With no traps, the piece gets no activeTrapTags and no trap positions.
		if (traps == null)
		{
			return;
		}
		objects.activeTrapTags = traps;
		Transform[] positions = new Transform[2];
		for (int i = 0; i < positions.Length; i++)
		{
			// Two trap positions, at z 45 and 75, are shared by every trap util on the piece.
			positions[i] = At(Obj("trapPosition" + i, piece), new Vector3(0, 0, 45 + i * 30)).transform;
		}
		foreach (string tag in traps)
		{
			// "trap 05".Substring(5) is "05", which gives the type "Trap05Util" in the Game
			// assembly.
			System.Type type = System.Type.GetType("Trap" + tag.Substring(5) + "Util, Game");
			Component util = piece.AddComponent(type);
			System.Reflection.FieldInfo field = type.GetField("positions");
			// Only a public instance field named positions is filled; utils without one are left
			// alone.
			if (field != null)
			{
				field.SetValue(util, positions);
			}
			if (util is Trap03Util)
			{
				GameObject path = Obj("trapSpline", piece);
				((Trap03Util)util).controller = path.AddComponent<SplineController>();
				// Trap 03's spline crosses the road at z 60, from x -15 to 15.
				At(Obj("node0", path), new Vector3(-15, 0, 60));
				At(Obj("node1", path), new Vector3(15, 0, 60));
			}
			else if (util is Trap11Util)
			{
				((Trap11Util)util).shiftLength = 10;
			}
		}
	}

	// ---------------------------------------------------------------- pickups and traps

	/// <summary>item NN: a TreasureTrigger with its 400NN id, and the ItemNNTrigger where there is one.</summary>
	static GameObject Item(int index)
	{
		// D2 pads the number, so index 7 gives "item 07".
		GameObject item = Obj("item " + index.ToString("D2"));
		Box(item, new Vector3(0, 2, 0), new Vector3(4, 4, 4), true);
		// Where no ItemNNTrigger class exists, the item gets only its TreasureTrigger.
		System.Type trigger = System.Type.GetType("Item" + index.ToString("D2") + "Trigger, Game");
		if (trigger != null)
		{
			item.AddComponent(trigger);
		}
		// Index 7 gives id "40007", the same id the treasure panel gives its seventh treasure.
		item.AddComponent<TreasureTrigger>().treasureId = (40000 + index).ToString();
		// Items 5 to 30 get Rotate1. Item 1, the coin, gets Rotate and a 60x60 magnet range with
		// CoinMove.
		if (index > 4)
		{
			item.AddComponent<Rotate1>();
		}
		if (index == 1)
		{
			item.AddComponent<Rotate>();
			GameObject range = Obj("magnetRange", item);
			Box(range, new Vector3(0, 5, 0), new Vector3(60, 20, 60), true);
			range.AddComponent<CoinMove>();
		}
		return Engine.MakePrefab(item);
	}

	static Component Skill(string name)
	{
		GameObject skill = Obj(name);
		Box(skill, new Vector3(0, 2, 0), new Vector3(4, 4, 4), true);
		skill.AddComponent<SkillRotate>();
		Engine.MakePrefab(skill);
		return name == "magnet" ? (Component)skill.AddComponent<MagnetTrigger>() : skill.AddComponent<InvincibleTrigger>();
	}

	/// <summary>trap NN: its trigger, and the moving parts that carry it.</summary>
	static GameObject Trap(int index)
	{
		GameObject trap = Obj("trap " + index.ToString("D2"));
		// hit starts as the trap root. Most cases replace it with the moving part that carries the
		// trigger and the hit box.
		GameObject hit = trap;
		switch (index)
		{
			case 2:
				hit = Obj("spines", trap);
				hit.AddComponent<SpineTrapControl>();
				break;
			case 4:
				hit = Obj("saw", trap);
				hit.AddComponent<SawControl>();
				break;
			case 5:
				// The stone hangs 40 up, and its activer trigger lies 40 before the trap.
				hit = At(Obj("stone", trap), new Vector3(0, 40, 0));
				hit.AddComponent<FallStoneControl>();
				Across<TrapActiver>(trap, "activer", -40).trapObject = hit;
				break;
			case 6:
				// The swing pivots at y 30 with the stone hanging 28 below it, so the stone swings
				// about 2 above the floor.
				hit = At(Obj("stone", At(Obj("swing", trap), new Vector3(0, 30, 0)).AddComponent<RoundStoneControl>().gameObject), new Vector3(0, -28, 0));
				break;
			case 7:
				hit = Obj("door", trap);
				hit.AddComponent<SpineDoorControl>();
				break;
			case 8:
				Trap08Movement closing = trap.AddComponent<Trap08Movement>();
				closing.lStone = Obj("lStone", trap).transform;
				closing.rStone = Obj("rStone", trap).transform;
				closing.lStart = At(Obj("lStart", trap), new Vector3(-Width, 0, 0)).transform;
				closing.lEnd = At(Obj("lEnd", trap), new Vector3(-5, 0, 0)).transform;
				closing.rStart = At(Obj("rStart", trap), new Vector3(Width, 0, 0)).transform;
				closing.rEnd = At(Obj("rEnd", trap), new Vector3(5, 0, 0)).transform;
				break;
			case 9:
				hit = Obj("door", trap);
				hit.AddComponent<StoneDoorControl>();
				break;
			case 10:
				hit = Obj("board", trap);
				MoveBoardControl board = hit.AddComponent<MoveBoardControl>();
				board.start = At(Obj("boardStart", trap), new Vector3(-Width, 0, 0)).transform;
				board.end = At(Obj("boardEnd", trap), new Vector3(Width, 0, 0)).transform;
				// The idle trigger is 200 wide and sits 40 before, on the board object.
				Across<IdleTrigger>(hit, "idle", -40, 4, 200);
				break;
			case 11:
				hit = Obj("stub", trap);
				// The stub's trigger sits 30 before the trap, on its own anchor, and drives the
				// StubControl on the stub.
				Across<StubTrigger>(At(Obj("stubAnchor", trap), new Vector3(0, 0, -30)), "stubTrigger", 0).stubController = hit.AddComponent<StubControl>();
				break;
			case 12:
				// Trap 12's root trigger covers z -60 to -20, ahead of the monster.
				Box(trap, new Vector3(0, 10, -40), new Vector3(Width, 20, 40), true);
				hit = At(Obj("monster", trap), new Vector3(0, 0, 10));
				Animation ani = hit.AddComponent<Animation>();
				foreach (string clip in new[] { "chr_monster_idle", "chr_monster_run", "chr_monster_attack" })
				{
					Clip(ani, clip, 1, WrapMode.Loop);
				}
				Trap12Movement chase = trap.AddComponent<Trap12Movement>();
				chase.ani = ani;
				chase.monster = hit.transform;
				hit.AddComponent<Trap12Trigger>().ani = ani;
				break;
		}
		System.Type trigger = System.Type.GetType("Trap" + index.ToString("D2") + "Trigger, Game");
		// Trap 12 is skipped because its Trap12Trigger is already on the monster. When no
		// TrapNNTrigger class exists, trap 13 gets HurtTrigger, trap 14 SlideTrigger and any other
		// trap JumpTrigger.
		if (index != 12)
		{
			hit.AddComponent(trigger ?? (index == 13 ? typeof(HurtTrigger) : index == 14 ? typeof(SlideTrigger) : typeof(JumpTrigger)));
		}
		// Barriers span the road; stones, saws, doors, boards and the monster are narrower.
		bool narrow = System.Array.IndexOf(new[] { 3, 4, 5, 6, 7, 9, 10, 12 }, index) >= 0;
		// The hit box is 2 deep and 10 high, and either 10 wide or as wide as the road.
		Box(hit, new Vector3(0, 5, 0), new Vector3(narrow ? 10 : Width, 10, 2), true);
		return Engine.MakePrefab(trap);
	}
}
