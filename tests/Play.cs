// Loads the example's scene with a new player's saved values and drives it with the example's commands.
using System.IO;
using UnityEngine;

public static class Play
{
	/// <summary>A new player: an empty prefs file, with the given values stored before the start.</summary>
	public static string NewPrefs(params (string key, string value)[] stored)
	{
		string path = Path.GetTempFileName();
		PlayerPrefs.FilePath = path;
		foreach (var (key, value) in stored) Store(key, value);
		return path;
	}

	public static void Store(string key, string value)
	{
		PlayerPrefs.SetString(MD5Code.Encode(key), MD5Code.Encode(value));
	}

	public static string Stored(string key)
	{
		return MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(key), MD5Code.Encode("")));
	}

	/// <summary>Starts the game as the example does, on that prefs file.</summary>
	public static void Start(string prefsPath = null, int seed = 1)
	{
		Engine.Echo = false;
		GameScene.Load(prefsPath ?? NewPrefs(), seed);
		Engine.Step();
	}

	/// <summary>Runs the commands, one a line; returns what they printed.</summary>
	public static string Do(string commands)
	{
		string output = "";
		foreach (string line in commands.Split('\n')) output += Commands.Run(line);
		return output;
	}

	/// <summary>Starts the game, skipping the intro, and starts a run from the choose screen.</summary>
	public static void StartRun(string prefsPath = null, int seed = 1)
	{
		Start(prefsPath ?? NewPrefs(), seed);
		Store("skip_animation", "1");
		Do("send PanelManager ClickStart\nsend PanelManager ClickPlay");
	}

	/// <summary>Lets the game run a frame at a time until the condition holds; false when time runs out.</summary>
	public static bool Until(System.Func<bool> condition, float seconds = 30)
	{
		for (int i = 0; i < seconds * 50 && !condition(); i++) Do("wait 0.02");
		return condition();
	}

	static readonly System.Reflection.FieldInfo turnType = typeof(Player).GetField("turnType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

	/// <summary>Runs on, turning left (key A) at every turn box entered, until the condition holds.</summary>
	public static bool RunTurningLeft(System.Func<bool> condition, float seconds = 60)
	{
		for (int i = 0; i < seconds * 50 && !condition(); i++)
		{
			Do((Player.TurnType)turnType.GetValue(Player.self) != Player.TurnType.none ? "key A" : "wait 0.02");
		}
		return condition();
	}

	/// <summary>Runs the body with the payment stand-in answering paid, as only test code may.</summary>
	public static void Paid(System.Action body)
	{
		com.joymeng.PaymentSdkV2.PaymentJoy.answer = PaymentResultCode.PAYMENT_SUCCESS;
		try { body(); }
		finally { com.joymeng.PaymentSdkV2.PaymentJoy.answer = PaymentResultCode.PAYMENT_FAILED; }
	}

	/// <summary>Puts a pooled object on the road ahead of the runner (and to its right), as a piece would.</summary>
	public static GameObject Place(string tag, float ahead, float right = 0)
	{
		Transform runner = Player.self.transform;
		GameObject go = ObjectPool.self.getObject(tag);
		go.transform.position = runner.position + Player.self.GetForwardDirection() * ahead + runner.right * right;
		go.transform.rotation = Quaternion.LookRotation(Player.self.GetForwardDirection(), Vector3.up);
		go.SetActive(true);
		return go;
	}

	public static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	public static bool Active(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null && go.activeInHierarchy;
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}
