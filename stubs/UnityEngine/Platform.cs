// Stand-in for Unity's Time, Input, Application, Debug, PlayerPrefs and the Android bridge
// (AndroidJavaClass reaches the stand-in C# class that has the Java class's full name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static float timeScale_ = 1;
		public const float fixedDeltaTime = 0.02f;
		public static float timeScale { get { return timeScale_; } set { timeScale_ = value; } }
		public static float deltaTime { get { return fixedDeltaTime * timeScale_; } }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the host between frames: a key pressed this frame, the touches, the tilt.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch[] currentTouches = new Touch[0];

		public static Vector3 acceleration { get; private set; }
		public static int touchCount { get { return currentTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static Touch GetTouch(int index) { return currentTouches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { return 0; }

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetTilt(float x) { acceleration = new Vector3(x, 0, 0); }

		/// <summary>One finger at position, or none when null.</summary>
		public static void SetTouch(Vector2? position)
		{
			currentTouches = position.HasValue ? new[] { new Touch { position = position.Value } } : new Touch[0];
		}
	}

	public enum RuntimePlatform
	{
		Android = 11,
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Strings by key, kept in memory and written to FilePath (when set) on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string filePath;

		/// <summary>Setting it reads the file, if there is one; null keeps the values in memory only.</summary>
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				values.Clear();
				if (filePath == null || !File.Exists(filePath)) return;
				foreach (string line in File.ReadAllLines(filePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Save()
		{
			if (filePath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(filePath, lines);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Dispose() { }
	}

	/// <summary>The static members of the stand-in class whose full name is the Java class name.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass(string className) : base(className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = type ?? a.GetType(className);
			}
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			return (T)(f != null ? f.GetValue(null) : type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null));
		}

		object Invoke(string methodName, object[] args)
		{
			MethodInfo m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			return m.Invoke(null, args);
		}
	}
}
