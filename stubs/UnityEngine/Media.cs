// Stand-in for Unity's animation, audio, camera and rendering types. Nothing is drawn or heard:
// clips keep time and fire their events (Engine runs them each frame), sounds know when they play,
// cameras hold their settings and project points, materials hold their textures.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>A clip asset: its length and events. The stand-in makes it by name and length.</summary>
	public sealed class AnimationClip : Object
	{
		readonly float clipLength;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip(string name, float length) { this.name = name; clipLength = length; }
		public float length { get { return clipLength; } }
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	[Serializable]
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public sealed class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		/// <summary>Plays the clip and stops the others; a clip already playing keeps its time.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states)
			{
				if (s != state) Rewind(s);
			}
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) Rewind(s);
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null) Rewind(state);
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		static void Rewind(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		/// <summary>Advances each playing clip and sends the events whose time it passes.</summary>
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events.ToArray())
				{
					if (e.time > before && e.time <= s.time && s.enabled && gameObject.activeInHierarchy)
					{
						gameObject.SendMessage(e.functionName);
					}
				}
				if (!s.enabled || s.time < s.length) continue;
				if (s.wrapMode == WrapMode.Loop) s.time = Mathf.Repeat(s.time, s.length);
				else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else Rewind(s);
			}
		}
	}

	/// <summary>A sound asset: only its length matters here. The stand-in makes it by name and length.</summary>
	public sealed class AudioClip : Object
	{
		readonly float clipLength;
		public AudioClip(string name, float length) { this.name = name; clipLength = length; }
		public float length { get { return clipLength; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }

		/// <summary>Until stopped or, with a clip that does not loop, until the clip's length has passed.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length); }
		}
	}

	public sealed class Camera : Behaviour
	{
		public float depth;
		public Color backgroundColor;
		public float farClipPlane = 1000;
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 1;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Engine.MainCamera(); } }

		/// <summary>Pixels from the bottom left of the screen; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float aspect = (float)Screen.width / Screen.height;
			float halfHeight = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((local.x / (halfHeight * aspect) * 0.5f + 0.5f) * Screen.width, (local.y / halfHeight * 0.5f + 0.5f) * Screen.height, local.z);
		}
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class RenderSettings
	{
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color fogColor;
	}
}
