// The player's input, one command a line: send, tap, key, swipe, tilt, wait, show (see README).
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>Carries out one command; returns what it prints (empty for most).</summary>
	public static string Run(string line)
	{
		// Splitting into at most four words keeps the rest of the line in the fourth, spaces
		// included, so "send Player Say hello world" gives words[3] = "hello world".
		// RemoveEmptyEntries makes runs of spaces count as one.
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line prints nothing and does nothing.
		if (words.Length == 0)
		{
			return "";
		}
		switch (words[0])
		{
			case "send":
				if (words.Length < 3) return "usage: send OBJECT MESSAGE [ARG]";
				// GameObject.Find only finds active objects, so an object inside a hidden panel
				// gets the same reply as one that does not exist.
				GameObject target = GameObject.Find(words[1]);
				if (target == null) return "no active object " + words[1];
				// The argument goes through Argument, so "send Player SetLevel 3" passes the int
				// 3, not the text "3".
				if (words.Length == 4) target.SendMessage(words[2], Argument(words[3]));
				else target.SendMessage(words[2]);
				return "";
			case "tap":
				if (words.Length < 2) return "usage: tap OBJECT";
				GameObject tapped = GameObject.Find(words[1]);
				if (tapped == null) return "no active object " + words[1];
				Collider collider = tapped.GetComponent<Collider>();
				// An object without any collider can still be tapped; only one whose collider is
				// present but disabled is refused.
				if (collider != null && !collider.enabled) return words[1] + " is not clickable";
				tapped.SendMessage("OnClick");
				return "";
			case "key":
				KeyCode key;
				// Any KeyCode name is accepted, not only the ones listed in the usage text.
				if (words.Length < 2 || !Enum.TryParse(words[1], out key)) return "usage: key W|A|S|D|Escape";
				Input.PressKey(key);
				// One frame is stepped so the game's update code sees the pressed key.
				Engine.Step();
				return "";
			case "swipe":
				// Each swipe starts at the fixed point (640, 360) and moves 100 units. An unknown
				// or missing direction adds zero, and the check below treats that as bad input.
				Vector2 from = new Vector2(640, 360);
				Vector2 to = from + (words.Length < 2 ? Vector2.zero
					: words[1] == "up" ? new Vector2(0, 100) : words[1] == "down" ? new Vector2(0, -100)
					: words[1] == "left" ? new Vector2(-100, 0) : words[1] == "right" ? new Vector2(100, 0) : Vector2.zero);
				if (to == from) return "usage: swipe up|down|left|right";
				// The three steps give three frames: the touch goes down, the touch moves to the
				// end point, then null releases it.
				Input.SetTouch(from);
				Engine.Step();
				Input.SetTouch(to);
				Engine.Step();
				Input.SetTouch(null);
				Engine.Step();
				return "";
			case "tilt":
				float x;
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return "usage: tilt X";
				// No frame is stepped here; the tilt stays set and takes effect over later frames,
				// for example during a wait.
				Input.SetTilt(x);
				return "";
			case "wait":
				float seconds;
				// The invariant culture makes "0.5" parse with a dot whatever the machine's locale
				// is.
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait SECONDS";
				Engine.Run(seconds);
				return "";
			case "show":
				return Show();
			default:
				return "unknown command " + words[0];
		}
	}

	/// <summary>A whole number, a decimal, true/false, else the text.</summary>
	static object Argument(string text)
	{
		int i;
		float f;
		bool b;
		// The order of the checks matters: "3" becomes int 3, "2.5" fails the int parse and
		// becomes 2.5f, "true" becomes a bool, and "hello" stays text.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(text, out b)) return b;
		return text;
	}

	static string Show()
	{
		StringBuilder text = new StringBuilder("panels:");
		// Reflection walks PanelManager's public fields. Only GameObject fields whose object is
		// active in the hierarchy are listed, each by its object name.
		foreach (FieldInfo field in typeof(PanelManager).GetFields())
		{
			GameObject panel = field.GetValue(PanelManager.self) as GameObject;
			if (field.FieldType == typeof(GameObject) && panel != null && panel.activeInHierarchy) text.Append(" " + panel.name);
		}
		// The daily mission dialog is not one of PanelManager's fields, so it is checked on its
		// own.
		if (DailyMissionPanel.self.dialog.activeInHierarchy) text.Append(" dailyMission");
		text.Append("\nlabels:\n");
		// FindObjectsOfType only returns active labels. The parent name is put in front because
		// many labels share a name, such as scoreLabel.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel)))
		{
			Transform parent = label.transform.parent;
			text.Append("  " + (parent != null ? parent.name + "/" : "") + label.name + ": " + label.text + "\n");
		}
		Player p = Player.self;
		// Score and distance are cut down to whole numbers with the int casts.
		text.Append("runner: " + p.m_playerState + " at " + p.transform.position + ", coins " + p.attribute.CurCoin
			+ ", score " + (int)p.attribute.CurScore + ", distance " + (int)p.attribute.CurDistance + ", armor " + p.attribute.Armor + "\n");
		text.Append("crystals: " + PersistValues.self.CryStal);
		return text.ToString();
	}
}
