// Stand-in for the NGUI 2 widgets and tweens that the game uses. Nothing is drawn: widgets hold
// their text, sprite name, colour and values, the checkbox and button-message send their messages
// when clicked (OnClick), the table lays its children out, and tweens move, scale and colour their
// object over their duration.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;

	/// <summary>Sizes the sprite to its image's pixels; there are no images here, so it keeps its size.</summary>
	public void MakePixelPerfect()
	{
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>A click toggles the box; each change is sent to eventReceiver as functionName(bool).</summary>
public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (mChecked == value) return;
			mChecked = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, value);
		}
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}

/// <summary>A click sends functionName to target.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled && target != null) target.SendMessage(functionName);
	}
}

/// <summary>Lays its active children out in one column, in name order, cellHeight apart.</summary>
public class UITable : MonoBehaviour
{
	public float cellHeight = 100;

	public void Reposition()
	{
		System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf) children.Add(child);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++) children[i].localPosition = new Vector3(0, -i * cellHeight, 0);
	}
}

public class UIGrid : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

/// <summary>Keeps a widget at a screen anchor; with no screen here, the request to stretch again is only kept.</summary>
public class UIAnchor : MonoBehaviour
{
	public bool reStretch;
}

public static class NGUITools
{
	public static float soundVolume = 1;
}

/// <summary>Runs from 0 to 1 over duration, shaped by method, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1;
	float factor;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0;
		tween.method = Method.Linear;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1;
		float f = factor;
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1 - (1 - f) * (1 - f);
		else if (method == Method.EaseInOut) f = f * f * (3 - 2 * f);
		Sample(f);
		if (factor >= 1) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin(go, duration, go.transform.localScale, scale);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 from, Vector3 to)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = from;
		tween.to = to;
		return tween;
	}
}

/// <summary>Colours the widget on its object, when there is one.</summary>
public class TweenColor : UITweener
{
	public Color from, to;

	protected override void Sample(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		return Begin(go, duration, widget != null ? widget.color : color, color);
	}

	public static TweenColor Begin(GameObject go, float duration, Color from, Color to)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = from;
		tween.to = to;
		return tween;
	}
}
