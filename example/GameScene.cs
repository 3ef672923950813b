// Builds the game's scene in code, as Unity's scene file would: every object that the scripts look
// up or are wired to, with blank placeholders for art, and fields set as the inspector would. The
// level (road pieces, pickups, traps) is built in Level.cs.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	/// <summary>Builds the scene and loads it: from here on the game runs as on a phone.</summary>
	public static void Load(string prefsPath, int seed)
	{
		// Reset comes first. Then the prefs path and the random seed are set before Build, so that
		// every object built and every Start run by Engine.Load sees the same saved data and the
		// same random sequence for a given seed.
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		Random.seed = seed;
		// All objects must exist before Engine.Load starts them, because scripts find each other
		// by name or through the fields set in Build.
		Build();
		Engine.Load();
	}

	static void Build()
	{
		// All the shared sound sources are children of the one Music object.
		GameObject music = Obj("Music");
		AudioSource background = Sound(music, "background", 0, true);
		AudioSource wander = Sound(music, "wander", 0, true);
		// Only the start sound gets a real clip, 2 seconds long. The other music sources pass a
		// length of 0, so they have no clip and only keep their loop flag.
		AudioSource start = Sound(music, "start", 2);
		AudioSource water = Sound(music, "water", 0, true);
		AudioSource fire = Sound(music, "fire", 0, true);
		List<AudioSource> effects = new List<AudioSource>();
		foreach (string name in new[] { "UI_buy", "UI_buy_crystal", "UI_box_open", "eat_crystal", "trigger skill" })
		{
			effects.Add(Sound(music, name, 0.5f));
		}
		AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
		audio.musics = new List<AudioSource> { background, wander, start, water, fire };
		audio.effects = effects;

		Obj("PersistValues").AddComponent<PersistValues>();
		Obj("DailyOnLine").AddComponent<DailyOnLine>();
		Obj("DailyVip").AddComponent<DailyVip>();
		Obj("PaymentUtils").AddComponent<PaymentUtils>();
		Obj("AdunionManager").AddComponent<AdunionManager>();

		// The order of these calls matters. The player is built first because BuildCamera sets
		// player.naviSpline and BuildLevel sets player.startRoad.
		Player player = BuildPlayer(background, water, fire, effects);
		BuildCamera(player, wander, start);
		BuildStartManager();
		BuildPanels(effects);
		BuildLevel(player);
	}

	// ---------------------------------------------------------------- the runner and the camera

	static Player BuildPlayer(AudioSource background, AudioSource water, AudioSource fire, List<AudioSource> effects)
	{
		GameObject go = Obj("Player");
		CharacterController controller = go.AddComponent<CharacterController>();
		// A capsule 10 high centred at y 5 has its bottom at y 0, which is the top of every floor
		// box.
		controller.center = new Vector3(0, 5, 0);
		controller.radius = 2;
		controller.height = 10;
		Player player = go.AddComponent<Player>();
		// The runner starts paused; it stays in place until the game changes its state.
		player.m_playerState = PlayerState.pause;
		player.canRun = true;
		player.m_moveSpeed = 30;
		player.m_headTransform = At(Obj("head", go), new Vector3(0, 8, 0)).transform;
		// The invincible and magnet effect objects start inactive under the player.
		player.invincibleObj = Obj("invincible", go, false);
		player.magnetObj = Obj("magnet", go, false);
		player.backgroundSound = background;
		player.waterSound = water;
		player.fireSound = fire;
		GameObject ragdoll = Obj("ragdoll");
		ragdoll.AddComponent<RagdollController>().rig = ragdoll.AddComponent<Rigidbody>();
		// One ragdoll prefab is shared by all ten models.
		Engine.MakePrefab(ragdoll);
		player.rolesTrans = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			// There are ten models: runner0 to runner8, plus santa at index 9. Model builds them
			// all inactive.
			player.rolesTrans[i] = Model(i == 9 ? "santa" : "runner" + i, go, ragdoll).transform;
		}
		return player;
	}

	/// <summary>A character model with ModelControl's clips, sounds and two sets of clothes.</summary>
	static GameObject Model(string name, GameObject parent, GameObject ragdoll)
	{
		// The model starts inactive; the game switches on the one it uses.
		GameObject go = Obj(name, parent, false);
		Animation ani = go.AddComponent<Animation>();
		ModelControl model = go.AddComponent<ModelControl>();
		model.ani = ani;
		// Clip returns its name, so these fields hold clip names. Run, skate and idle loop; the
		// other clips play once.
		model.runName = Clip(ani, "run", 0.8f, WrapMode.Loop);
		model.jumpName = Clip(ani, "jump", 0.5f, WrapMode.Once);
		model.slipeName = Clip(ani, "slide", 1, WrapMode.Once);
		model.skateName = Clip(ani, "skate", 0.8f, WrapMode.Loop);
		model.idleName = Clip(ani, "idle", 2, WrapMode.Loop);
		model.headName = Clip(ani, "head", 1, WrapMode.Once);
		model.anryName = Clip(ani, "angry", 1, WrapMode.Once);
		model.hitWallSound = Sound(go, "hit", 0.5f);
		model.slideSound = Sound(go, "slide", 0.5f);
		model.fallSound = Sound(go, "fall", 0.5f);
		model.runSound = Sound(go, "run", 0, true);
		model.jumpSound = Sound(go, "jump", 0.5f);
		model.ragdollPrefab = ragdoll;
		// There are two 1x1 textures for the two clothes, named after the model, for example
		// "runner3_clothes1".
		model.clothes = new Texture2D[] { Blank(name + "_clothes0"), Blank(name + "_clothes1") };
		GameObject cloth = Obj("cloth", go);
		cloth.AddComponent<Renderer>().sharedMaterial = new Material { name = name + "_material" };
		model.clothTrans = cloth.transform;
		return go;
	}

	static void BuildCamera(Player player, AudioSource wander, AudioSource start)
	{
		// The camera is a child of the rig, and smoothfollow is given the rig's transform as
		// positionTrans.
		GameObject rig = Obj("CameraRig");
		GameObject cam = Obj("Main Camera", rig);
		// This tag is what Camera.main looks for.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		smoothfollow follow = cam.AddComponent<smoothfollow>();
		follow.positionTrans = rig.transform;
		// There are five stages. Each sets fog and far clip through Stage and shares the same
		// distance, height and jump speed.
		follow.attribute1 = Stage(new Color(0.2f, 0.3f, 0.5f), 50, 400);
		follow.attribute2 = Stage(new Color(0.4f, 0.4f, 0.3f), 60, 450);
		follow.attribute3 = Stage(new Color(0.6f, 0.2f, 0.1f), 40, 350);
		follow.attribute4 = Stage(new Color(0.7f, 0.8f, 0.9f), 80, 600);
		follow.forestAttribute = Stage(new Color(0.2f, 0.5f, 0.2f), 70, 500);
		follow.fogSpeed = 2;
		follow.wanderSound = wander;
		follow.startSound = start;
		follow.wanderTarget = At(Obj("WanderTarget"), new Vector3(0, 5, 40)).transform;
		follow.sky = Obj("Sky");
		GameObject path = Obj("WanderPath");
		SplineController spline = path.AddComponent<SplineController>();
		// Four nodes around the start area, set to close on themselves and loop, make the path the
		// camera wanders along.
		spline.endPointsMode = eEndPointsMode.AUTOCLOSED;
		spline.wrapMode = eWrapMode.LOOP;
		Vector3[] nodes = { new Vector3(-60, 30, 0), new Vector3(0, 40, -60), new Vector3(60, 30, 0), new Vector3(0, 20, 100) };
		for (int i = 0; i < nodes.Length; i++)
		{
			At(Obj("node" + i, path), nodes[i]);
		}
		follow.pathController = spline;
		// The player reads the same spline object that the camera follows.
		player.naviSpline = spline;
	}

	static CameraAttribute Stage(Color fog, float fogStart, float far)
	{
		CameraAttribute a = new CameraAttribute();
		a.fogColor = fog;
		// The background colour is set to the fog colour, so fogged geometry fades into the sky.
		a.backgroudColor = fog;
		a.fogStart = fogStart;
		// Fog ends at 80% of the far clip: a far value of 400 gives fogEnd 320, so objects are
		// fully fogged before they are clipped away.
		a.fogEnd = far * 0.8f;
		a.cameraFarValue = far;
		a.distance = 35;
		a.height = 5;
		a.jumpSpeed = 120;
		return a;
	}

	static void BuildStartManager()
	{
		GameObject go = Obj("StartManager");
		Animation ani = go.AddComponent<Animation>();
		// This 3.5 second clip carries seven events at rising times from 0.5 s to 3 s. Each event
		// calls the method of that name on this object's components, for example StartManager.
		AnimationClip clip = new AnimationClip("StartAnimation", 3.5f);
		string[] events = { "HideGifts", "SantaHeadAnimation", "SantaAngryAnimation", "CharacterRun", "SantaRun", "OtherCharacterReady", "SantaReady" };
		float[] times = { 0.5f, 1, 1.5f, 2, 2.2f, 2.9f, 3 };
		for (int i = 0; i < events.Length; i++)
		{
			clip.AddEvent(new AnimationEvent { time = times[i], functionName = events[i] });
		}
		ani.AddClip(clip, clip.name);
		StartManager manager = go.AddComponent<StartManager>();
		manager.otherTrans = Obj("OtherAnchor", go).transform;
		manager.santaTrans = Obj("SantaAnchor", go).transform;
		manager.gift = Obj("Gift", go);
		GameObject camera = Obj("StartCamera", go);
		manager.startCamera = camera.AddComponent<Camera>();
		GameObject ragdoll = Engine.MakePrefab(Obj("introRagdoll"));
		// There are nine intro runners plus one intro santa. All are built inactive and share one
		// intro ragdoll prefab.
		manager.otherCharacters = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			manager.otherCharacters[i] = Model("intro" + i, go, ragdoll);
		}
		manager.santaClause = Model("introSanta", go, ragdoll);
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Without a parent the object sits at the scene root. The parent is set before the active
		// flag.
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// When active is false, the object's own flag is off. An inactive parent hides a child
		// even when the child's flag is true.
		go.SetActive(active);
		return go;
	}

	static GameObject At(GameObject go, Vector3 localPosition, float yaw = 0)
	{
		go.transform.localPosition = localPosition;
		// Yaw turns the object about Y: -90 faces it left, 90 faces it right.
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}

	static AudioSource Sound(GameObject parent, string name, float length, bool loop = false)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		// A length of 0 leaves the source with no clip; a positive length makes a clip of that
		// many seconds.
		source.clip = length > 0 ? new AudioClip(name, length) : null;
		source.loop = loop;
		return source;
	}

	static string Clip(Animation ani, string name, float length, WrapMode wrap)
	{
		ani.AddClip(new AnimationClip(name, length), name);
		// ani[name] is the state of the clip just added; its wrap mode decides whether the clip
		// loops.
		ani[name].wrapMode = wrap;
		return name;
	}

	static Texture2D Blank(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName, bool active = true)
	{
		UISprite sprite = Obj(name, parent, active).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A widget NGUI can click: an object with a box collider.</summary>
	static GameObject Button(GameObject parent, string name, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		// The clickable area is a 100x40x1 box, and it is solid, not a trigger.
		Box(go, Vector3.zero, new Vector3(100, 40, 1), false);
		return go;
	}
}
