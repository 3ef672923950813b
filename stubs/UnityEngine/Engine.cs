// The stand-in's runtime, which does Unity's part for the scripts: the scene and its prefabs, the
// life cycle (Awake, OnEnable, Start, OnDisable), SendMessage, coroutines and invokes, cloning, and
// the frame loop at 50 frames a second (FixedUpdate, physics, Update, coroutines and invokes,
// animations, LateUpdate). The host builds a scene, calls Load, then Step or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// These are the only messages this runtime sends by itself. There is no OnDestroy, so a
		/// destroyed script never gets one, unlike Unity, which calls OnDestroy before destroying a
		/// behaviour.
		/// </summary>
		enum Message { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable }

		sealed class Scheduled
		{
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Scheduled> invokes = new List<Scheduled>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static bool loaded;
		internal static bool quitRequested;

		/// <summary>Every line the game logged, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Whether logged lines are also written to the console.</summary>
		public static bool Echo = true;
		/// <summary>Exceptions thrown by scripts, which Unity logs and goes on.</summary>
		public static int Errors { get; private set; }
		public static bool QuitRequested { get { return quitRequested; } }

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Empties the scene and the clock, to build another.</summary>
		public static void Reset()
		{
			roots.Clear();
			components.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			Log.Clear();
			Input.keysDown.Clear();
			Input.SetTouch(null);
			Input.SetTilt(0);
			loaded = quitRequested = false;
			Errors = 0;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale_ = 1;
		}

		/// <summary>Takes the object and its children out of the scene: a template that never runs.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			roots.Remove(go);
			return go;
		}

		/// <summary>Loads the built scene: each active behaviour gets Awake, then OnEnable.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject root in roots.ToArray())
			{
				if (root.activeInHierarchy) ActivationChanged(root, true);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / Time.fixedDeltaTime); i < n && !quitRequested; i++) Step();
		}

		/// <summary>One frame.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Call(mb, Message.Start);
				}
			}
			// FixedUpdate and the physics step run exactly once per frame here. Unity runs as many
			// fixed steps as the elapsed time calls for, which can be none or several in one
			// frame.
			CallAll(Message.FixedUpdate);
			PhysicsStep();
			CallAll(Message.Update);
			RunCoroutinesAndInvokes();
			foreach (Component c in components.ToArray())
			{
				if (c is Animation a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			}
			CallAll(Message.LateUpdate);
			Input.keysDown.Clear();
		}

		/// <summary>Calls the behaviours running as the phase begins; one turned on meanwhile waits for the next frame.</summary>
		static void CallAll(Message message)
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (Component c in components)
			{
				if (c is MonoBehaviour mb && mb.started && Messages(mb.GetType())[(int)message] != null && mb.isActiveAndEnabled) running.Add(mb);
			}
			foreach (MonoBehaviour mb in running)
			{
				if (mb.isActiveAndEnabled) Call(mb, message);
			}
		}

		// ---------------------------------------------------------------- the scene

		internal static void AddRoot(GameObject go) { roots.Add(go); }

		internal static void Register(Component c)
		{
			components.Add(c);
			if (loaded && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}

		internal static GameObject Find(string path)
		{
			if (!path.Contains("/"))
			{
				foreach (GameObject root in roots)
				{
					GameObject found = FindActive(root, path);
					if (found != null) return found;
				}
				return null;
			}
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject root in roots)
			{
				if (root.name != parts[0] || !root.activeInHierarchy) continue;
				Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = FindActive(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject root in roots) CollectActive(root, type, found);
			return found.ToArray();
		}

		static void CollectActive(GameObject go, Type type, List<Object> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
			{
				if (type.IsInstanceOfType(c)) found.Add(c);
			}
			foreach (Transform child in go.transform.children) CollectActive(child.gameObject, type, found);
		}

		internal static Camera MainCamera()
		{
			foreach (Component c in components)
			{
				if (c is Camera cam && cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
			}
			return null;
		}

		internal static List<BoxCollider> Solids()
		{
			List<BoxCollider> list = new List<BoxCollider>();
			foreach (Component c in components)
			{
				if (c is BoxCollider b && !b.isTrigger && b.Live) list.Add(b);
			}
			return list;
		}

		// ---------------------------------------------------------------- life cycle

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf_ == value) return;
			bool before = go.activeInHierarchy;
			go.activeSelf_ = value;
			if (before != go.activeInHierarchy) ActivationChanged(go, !before);
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			bool before = t.gameObject.activeInHierarchy;
			if (t.parent == null) roots.Remove(t.gameObject);
			t.AttachTo(parent);
			if (parent == null) roots.Add(t.gameObject);
			if (before != t.gameObject.activeInHierarchy) ActivationChanged(t.gameObject, !before);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabled_ == value) return;
			b.enabled_ = value;
			if (!(b is MonoBehaviour mb) || !loaded || !b.gameObject.activeInHierarchy) return;
			if (value)
			{
				if (!mb.awoken) Wake(mb);
				else Call(mb, Message.OnEnable);
			}
			else if (mb.awoken)
			{
				Call(mb, Message.OnDisable);
			}
		}

		/// <summary>An instantiated clone starts at once when it is active.</summary>
		internal static void Activate(GameObject go)
		{
			if (loaded && go.activeInHierarchy) ActivationChanged(go, true);
		}

		static void ActivationChanged(GameObject go, bool active)
		{
			if (!loaded) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go, true, list);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.gameObject.activeInHierarchy != active) continue;
				if (active)
				{
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled_) Call(mb, Message.OnEnable);
				}
				else
				{
					if (mb.awoken && mb.enabled_) Call(mb, Message.OnDisable);
					StopCoroutines(mb);
				}
			}
		}

		static void Collect(GameObject go, bool top, List<MonoBehaviour> list)
		{
			if (!top && !go.activeSelf_) return;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb) list.Add(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, false, list);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, Message.Awake);
			if (mb.enabled_ && mb.gameObject.activeInHierarchy) Call(mb, Message.OnEnable);
		}

		internal static void Destroy(Object o)
		{
			// Destroy takes effect at once here: the object leaves the scene, and its components
			// stop getting messages within the same frame. Unity waits until the current frame's
			// update loop is over before destroying.
			if (ReferenceEquals(o, null) || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) ActivationChanged(go, false);
			if (go.transform.parent == null) roots.Remove(go);
			else go.transform.AttachTo(null);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo[] Messages(Type type)
		{
			MethodInfo[] found;
			if (!messageCache.TryGetValue(type, out found))
			{
				string[] names = Enum.GetNames(typeof(Message));
				found = new MethodInfo[names.Length];
				for (int i = 0; i < names.Length; i++) found[i] = FindMethod(type, names[i]);
				messageCache[type] = found;
			}
			return found;
		}

		/// <summary>A method of any access declared by the behaviour's class or its bases.</summary>
		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methodCache.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length <= 1 && (m == null || candidate.GetParameters().Length > 0)) m = candidate;
				}
			}
			methodCache[(type, name)] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, Message message)
		{
			MethodInfo m = Messages(mb.GetType())[(int)message];
			if (m != null) Invoke(mb, m, new object[0]);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(mb, args) is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		/// <summary>A script's exception: counted and printed, and the game goes on.</summary>
		static void Report(Exception e)
		{
			Errors++;
			Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (!Deliver(go, name, value, hasValue)) Print("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls the methods of that name on every behaviour of an active object.</summary>
		static bool Deliver(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return true;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && !hasValue) continue;
				received = true;
				object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
				Invoke(mb, m, args);
			}
			return received;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---------------------------------------------------------------- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.gameObject.activeInHierarchy)
			{
				Print("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine);
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		/// <summary>Starts the behaviour's coroutine method of that name, of any access.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName)
		{
			Coroutine c = StartCoroutine(mb, (IEnumerator)FindMethod(mb.GetType(), methodName).Invoke(mb, new object[0]));
			if (c != null) c.methodName = methodName;
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
				return;
			}
			object current = c.routine.Current;
			c.waitFor = current as Coroutine;
			// Apart from WaitForSeconds and another Coroutine, any yielded value waits just one
			// frame and resumes after Update. Unity gives yields such as WaitForFixedUpdate or
			// WaitForEndOfFrame their own point in the frame.
			c.waitUntil = current is WaitForSeconds w ? Time.time + w.seconds - 1e-4f : -1;
			c.readyFrame = Time.frameCount + 1;
		}

		/// <summary>Stops the behaviour's coroutines: all of them, or those started by that method name.</summary>
		internal static void StopCoroutines(MonoBehaviour mb, string methodName = null)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == mb && (methodName == null || c.methodName == methodName)) c.done = true;
			}
		}

		internal static void InvokeRepeating(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new Scheduled { owner = mb, method = method, next = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb)
		{
			invokes.RemoveAll(i => i.owner == mb);
		}

		static void RunCoroutinesAndInvokes()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || Time.frameCount < c.readyFrame || Time.time < c.waitUntil) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Scheduled i in invokes.ToArray())
			{
				if (Time.time + 1e-4f < i.next || !invokes.Contains(i)) continue;
				i.next += i.rate;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method);
				if (m != null) Invoke(i.owner, m, new object[0]);
			}
		}

		// ---------------------------------------------------------------- physics

		static void PhysicsStep()
		{
			List<CharacterController> movers = new List<CharacterController>();
			List<Collider> triggers = new List<Collider>();
			foreach (Component c in components.ToArray())
			{
				// A rigidbody here is only moved by its velocity, with no gravity, forces or
				// collisions, unlike Unity's physics engine.
				if (c is Rigidbody r && r.gameObject.activeInHierarchy) r.transform.position += r.velocity * Time.deltaTime;
				else if (c is CharacterController cc && cc.Live) movers.Add(cc);
				else if (c is Collider t && t.isTrigger && t.Live) triggers.Add(t);
			}
			// Only a character controller overlapping a trigger is reported, as one OnTriggerEnter
			// to each of the two objects. Unity also sends OnTriggerStay and OnTriggerExit, and
			// reports triggers touched by rigidbodies; neither happens here.
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (CharacterController cc in movers)
			{
				foreach (Collider t in triggers)
				{
					if (!cc.Live || !t.Live || !cc.bounds.Overlaps(t.bounds)) continue;
					now.Add((cc, t));
					if (touching.Contains((cc, t))) continue;
					Deliver(t.gameObject, "OnTriggerEnter", cc, true);
					Deliver(cc.gameObject, "OnTriggerEnter", t, true);
				}
			}
			touching = now;
		}

		// ---------------------------------------------------------------- cloning

		/// <summary>
		/// A copy of the whole hierarchy, outside the scene's life cycle until Activate: every public or
		/// [SerializeField] field is copied, and references into the original point at the copy's parts.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject copy = CloneTree(original, map, pairs);
			copy.isPrefab = true;
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map);
			copy.isPrefab = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(original.name);
			go.isPrefab = true;
			go.tag = original.tag;
			go.activeSelf_ = original.activeSelf_;
			map[original] = go;
			foreach (Component c in original.components)
			{
				Component copy = c is Transform ? go.transform : go.AddComponent(c.GetType());
				map[c] = copy;
				pairs.Add(c);
				pairs.Add(copy);
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, pairs);
				roots.Remove(childCopy);
				childCopy.isPrefab = false;
				childCopy.transform.AttachTo(go.transform);
			}
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly;
					if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// A field of any other reference type, such as a Dictionary, is set to null on the
			// clone. Unity does not serialize such fields, so its clone keeps whatever the field
			// initializer gave.
			return null;
		}
	}
}
