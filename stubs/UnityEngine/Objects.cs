// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the attributes the scripts carry. The life cycle (Awake, OnEnable, Start,
// OnDisable), messages and coroutines are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Both overloads return the new GameObject even when given a Component, where Unity
		/// returns the matching component on the clone. An original that is neither a GameObject
		/// nor a Component fails the cast and throws here, where Unity clones it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Engine.Clone(original as GameObject ?? ((Component)original).gameObject);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Activate(go);
			return go;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(source, source.transform.position, source.transform.rotation);
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}

		/// <summary>The active components of that type in the scene, in scene order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.FindObjectsOfType(type);
		}

		/// <summary>
		/// Unity's ToString adds the type in parentheses after the name; this stub returns the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool isPrefab;
		string objectName;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			objectName = name;
			AddComponent<Transform>();
			Engine.AddRoot(this);
		}

		public override string name { get { return objectName; } set { objectName = value; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			Engine.SetActive(this, value);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Unity also adds the components that the type's RequireComponent attributes name. This
		/// stub ignores that attribute, so only the requested type is added.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T t) return t;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			if (!activeInHierarchy) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		/// <summary>An active object by name, or by path from a root ("Music/UI_buy", "/Music/eat_crystal").</summary>
		public static GameObject Find(string path)
		{
			return Engine.Find(path);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set { Engine.SetEnabled(this, value); }
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal string methodName;
		internal float waitUntil;
		internal int readyFrame;
		internal Coroutine waitFor;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.InvokeRepeating(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this); }
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 localPosition_ = Vector3.zero;
		[SerializeField] Quaternion localRotation_ = Quaternion.identity;
		[SerializeField] Vector3 localScale_ = Vector3.one;
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value; } }
		public Vector3 localScale { get { return localScale_; } set { localScale_ = value; } }

		public Vector3 lossyScale
		{
			get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); }
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world pose, as Unity does.</summary>
		public Transform parent
		{
			get { return parent_; }
			set { Engine.SetParent(this, value); }
		}

		internal void AttachTo(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent_ != null) parent_.children.Remove(this);
			parent_ = newParent;
			if (parent_ != null) parent_.children.Add(this);
			position = p;
			rotation = r;
		}

		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Scale is multiplied per axis into p before any rotation is applied. A rotated child
		/// under a parent with non-uniform scale therefore gets no shear here, while Unity's matrix
		/// shears it; with uniform scales both agree.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Vector3 target)
		{
			if (target - position != Vector3.zero) rotation = Quaternion.LookRotation(target - position, Vector3.up);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		/// <summary>Unity 4: turns about an axis in local space by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation_ = localRotation_ * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		/// <summary>Unity 4: turns about a world axis through this position by an angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}

		/// <summary>A descendant by relative path ("item01/treasure"), active or not.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part) { next = c; break; }
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
