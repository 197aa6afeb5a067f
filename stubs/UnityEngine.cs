// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines
// and the engine services the game calls. Plain managed code; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object exists)
		{
			return !ReferenceEquals (exists, null) && !exists.destroyed;
		}

		public static bool operator == (Object x, Object y)
		{
			bool xNull = !x, yNull = !y;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals (x, y);
		}

		public static bool operator != (Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : ReferenceEquals (other, null) && !this;
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public static void Destroy (Object obj)
		{
			// Destruction happens at once here, so the object reads as destroyed right after the
			// call; Unity delays Object.Destroy until after the current Update loop. Destroying a
			// Transform only flags it here, while Unity refuses with an error.
			if (!obj) return;
			if (obj is GameObject go) go.DestroyTree ();
			else if (obj is Component c && !(c is Transform)) c.gameObject.RemoveComponent (c);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original)
		{
			if (original is GameObject go) return Cloner.Clone (go);
			// Any original that is neither a GameObject nor a Component makes this cast throw
			// here, unlike Unity, which can also instantiate other objects such as
			// ScriptableObjects.
			var c = (Component)original;
			var map = new Dictionary<object, object> ();
			Cloner.Clone (c.gameObject, map);
			return (Object)map[c];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var o = Instantiate (original);
			var t = o is GameObject g ? g.transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		/// <summary>The components of that type on every active object of the scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Host.liveObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool isAsset, keepOnLoad;
		bool active = true;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name) : this (name, false) { }

		internal GameObject (string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			components.Add (new Transform { gameObject = this });
			if (!asset) Host.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveQuiet (bool value)
		{
			active = value;
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) WakeTree ();
			else if (was && !activeInHierarchy) SleepTree ();
		}

		internal void WakeTree ()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToArray ()) (c as MonoBehaviour)?.Wake ();
			foreach (var child in transform.children.ToArray ()) child.gameObject.WakeTree ();
		}

		void SleepTree ()
		{
			foreach (var c in components.ToArray ())
				if (c is MonoBehaviour mb) mb.Sleep ();
			foreach (var child in transform.children.ToArray ())
				if (child.gameObject.active) child.gameObject.SleepTree ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour mb) {
				Host.behaviours.Add (mb);
				if (activeInHierarchy) mb.Wake ();
			}
			return c;
		}

		internal void RemoveComponent (Component c)
		{
			if (c is MonoBehaviour mb) mb.Kill ();
			c.destroyed = true;
			components.Remove (c);
		}

		internal void DestroyTree ()
		{
			if (destroyed) return;
			foreach (var child in transform.children.ToArray ()) child.gameObject.DestroyTree ();
			foreach (var c in components.ToArray ()) {
				if (c is MonoBehaviour mb) mb.Kill ();
				c.destroyed = true;
			}
			transform.SetParent (null);
			destroyed = true;
			Host.objects.Remove (this);
		}

		public T GetComponent<T> ()
		{
			foreach (var c in components)
				if (c is T t) return t;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentInChildren<T> (false);
		}

		public T GetComponentInChildren<T> (bool includeInactive)
		{
			var all = GetComponentsInChildren<T> (includeInactive);
			return all.Length > 0 ? all[0] : default (T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return GetComponentsInChildren<T> (false);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			var found = new List<T> ();
			Collect (found, includeInactive);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found, bool includeInactive)
		{
			if (!includeInactive && !active) return;
			found.AddRange (components.OfType<T> ());
			foreach (var child in transform.children) child.gameObject.Collect (found, includeInactive);
		}

		public void SendMessage (string methodName)
		{
			SendMessage (methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour> ().ToArray ())
				received |= Messages.Send (mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				var parts = name.Split ('/');
				var top = Find (parts[0]);
				var t = top == null ? null : top.transform.Find (string.Join ("/", parts.Skip (1)));
				return t == null ? null : t.gameObject;
			}
			return Host.liveObjects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive) { return owner.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				if (mb == null || !mb.awoken || !gameObject.activeInHierarchy) return;
				Messages.Send (mb, value ? "OnEnable" : "OnDisable", null);
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Messages.Send (this, "Awake", null);
			}
			if (enabled && gameObject.activeInHierarchy) Messages.Send (this, "OnEnable", null);
		}

		internal void Sleep ()
		{
			if (awoken && enabled) Messages.Send (this, "OnDisable", null);
			Host.StopCoroutines (this);
		}

		internal void Kill ()
		{
			if (destroyed) return;
			// OnDisable and OnDestroy are sent only if the object is active in the hierarchy at
			// the moment of destruction; Unity sends OnDestroy to any object that was active at
			// some point, even if it is inactive now.
			if (awoken && gameObject.activeInHierarchy) {
				if (enabled) Messages.Send (this, "OnDisable", null);
				Messages.Send (this, "OnDestroy", null);
			}
			Host.StopCoroutines (this);
			Host.behaviours.Remove (this);
			destroyed = true;
		}

		internal void RunStart ()
		{
			started = true;
			var start = Messages.Find (GetType (), "Start", 0);
			if (start == null) return;
			var result = start.Invoke (this, null);
			if (result is IEnumerator routine) StartCoroutine (routine);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine (this, routine);
			Host.coroutines.Add (co);
			co.Advance ();
			return co;
		}

		public void StopAllCoroutines ()
		{
			Host.StopCoroutines (this);
		}

		public void Invoke (string methodName, float time)
		{
			Host.Schedule (time, () => { if (this) Messages.Send (this, methodName, null); }, this);
		}

	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done;
		float resumeTime;
		long resumeFrame;
		Coroutine waitFor;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push (routine);
		}

		internal bool Ready {
			get { return !done && Host.frameCount >= resumeFrame && Host.time >= resumeTime - 1e-5f && (waitFor == null || waitFor.done); }
		}

		internal void Advance ()
		{
			waitFor = null;
			while (!done) {
				if (stack.Count == 0) { done = true; return; }
				var top = stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					done = true;
					Debug.LogException (e);
					return;
				}
				if (!more) { stack.Pop (); continue; }
				switch (top.Current) {
				case WaitForSeconds w:
					resumeTime = Host.time + w.seconds;
					resumeFrame = Host.frameCount + 1;
					return;
				case IEnumerator nested:
					stack.Push (nested);
					continue;
				case Coroutine other:
					if (other.done) continue;
					waitFor = other;
					return;
				default:
					resumeFrame = Host.frameCount + 1;
					return;
				}
			}
		}
	}

	/// <summary>Calls Unity's messages (Awake, Start, OnSpawned...) by name, whatever their access.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo> ();

		internal static MethodInfo Find (Type type, string name, int args)
		{
			var key = (type, name, args);
			if (cache.TryGetValue (key, out var found)) return found;
			for (var t = type; t != null && t != typeof (MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == args);
			return cache[key] = found;
		}

		internal static bool Send (MonoBehaviour mb, string name, object value)
		{
			var m = value != null ? Find (mb.GetType (), name, 1) : null;
			if (m != null) {
				Call (mb, m, new[] { value });
				return true;
			}
			m = Find (mb.GetType (), name, 0);
			if (m == null) {
				m = Find (mb.GetType (), name, 1);
				if (m == null) return false;
				Call (mb, m, new object[] { null });
				return true;
			}
			Call (mb, m, null);
			return true;
		}

		static void Call (MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try {
				result = m.Invoke (mb, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
			if (result is IEnumerator routine) mb.StartCoroutine (routine);
		}
	}

	/// <summary>Copies an object tree: field values copied, references inside the tree pointed at the copies.</summary>
	static class Cloner
	{
		internal static GameObject Clone (GameObject original)
		{
			return Clone (original, new Dictionary<object, object> ());
		}

		internal static GameObject Clone (GameObject original, Dictionary<object, object> map)
		{
			var copy = MakeObjects (original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToArray ())
				if (pair.Key is Component c && !(c is Transform)) CopyFields (c, pair.Value, c.GetType (), map);
			copy.WakeTree ();
			return copy;
		}

		static GameObject MakeObjects (GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject (original.name);
			copy.SetActiveQuiet (original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			if (parent != null) copy.transform.AttachQuiet (parent);
			else copy.transform.localPosition = original.transform.position;
			foreach (var c in original.components) {
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.gameObject = copy;
				copy.components.Add (cc);
				if (cc is MonoBehaviour mb) {
					mb.enabled = ((Behaviour)c).enabled;
					Host.behaviours.Add (mb);
				}
				map[c] = cc;
			}
			foreach (var child in original.transform.children)
				MakeObjects (child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof (Object), typeof (Component), typeof (Behaviour), typeof (MonoBehaviour), typeof (Transform), typeof (object) };

		static void CopyFields (object from, object to, Type type, Dictionary<object, object> map)
		{
			// Every instance field is copied, private and non-serialized ones included, and
			// delegate fields keep their defaults; Unity's Instantiate copies only serialized
			// fields (public or marked SerializeField, not NonSerialized) and leaves the rest as
			// the constructor set them.
			for (var t = type; t != null && !engineBases.Contains (t); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof (Delegate).IsAssignableFrom (f.FieldType))
						f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		static object CopyValue (object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue (o, out var mapped) ? mapped : o;
			var type = value.GetType ();
			if (value is Array array) {
				var copy = Array.CreateInstance (type.GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue (CopyValue (array.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType) {
				var copy = (IList)Activator.CreateInstance (type);
				foreach (var item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			if (type.IsClass && type.IsDefined (typeof (SerializableAttribute), false) && !(value is string) && !type.Namespace?.StartsWith ("System") == true) {
				var copy = Activator.CreateInstance (type, true);
				CopyFields (value, copy, type, map);
				return copy;
			}
			// A value of any other type is shared between original and copy here; Unity does not
			// copy fields of non-serializable class types, so its clone keeps the constructor's
			// value.
			return value;
		}
	}

	/// <summary>
	/// Stand-in only: the host program's side of the engine. Game time moves only through Step and
	/// Run; each frame runs pending Starts, Updates, due coroutines and invokes, then OnFrame
	/// (tweens).
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// A fixed frame length: every Step advances time by exactly this, where Unity's frame time
		/// varies from frame to frame.
		/// </summary>
		public const float frameTime = 0.02f;
		public static float time;
		public static long frameCount;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();
		/// <summary>Told of each Application.LoadLevel after the old scene is gone; builds the new one.</summary>
		public static Action<string> onLoadLevel;
		/// <summary>Told of Application.Quit.</summary>
		public static Action onQuit;
		public static event Action<float> OnFrame;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(float due, Action action, MonoBehaviour owner)> scheduled = new List<(float, Action, MonoBehaviour)> ();

		internal static IEnumerable<GameObject> liveObjects ()
		{
			return objects.ToArray ().Where (g => !g.destroyed);
		}

		public static void Step ()
		{
			time += frameTime;
			frameCount++;
			foreach (var mb in behaviours.ToArray ())
				if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) mb.RunStart ();
			// Only Update is sent each frame; unlike Unity, FixedUpdate and LateUpdate are never
			// called.
			foreach (var mb in behaviours.ToArray ())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Send (mb, "Update", null);
			foreach (var co in coroutines.ToArray ())
				if (co.Ready) co.Advance ();
			coroutines.RemoveAll (c => c.done);
			foreach (var s in scheduled.Where (s => s.due <= time + 1e-5f).ToArray ()) {
				scheduled.Remove (s);
				s.action ();
			}
			OnFrame?.Invoke (frameTime);
		}

		public static void Run (float seconds)
		{
			float end = time + seconds;
			while (time < end - 1e-5f) Step ();
		}

		/// <summary>Destroys every scene object and what runs on them (a new, empty scene).</summary>
		public static void Reset ()
		{
			foreach (var go in liveObjects ().Where (g => g.transform.parent == null && !g.keepOnLoad)) go.DestroyTree ();
			scheduled.RemoveAll (s => s.owner == null || !s.owner);
		}

		/// <summary>An object kept as an asset (a prefab): never woken, found or run until instantiated.</summary>
		public static GameObject NewPrefab (string name, GameObject parent = null)
		{
			var go = new GameObject (name, true);
			if (parent != null) go.transform.AttachQuiet (parent.transform);
			return go;
		}

		internal static void Schedule (float delay, Action action, MonoBehaviour owner = null)
		{
			scheduled.Add ((time + delay, action, owner));
		}

		internal static void StopCoroutines (MonoBehaviour owner)
		{
			foreach (var co in coroutines)
				if (ReferenceEquals (co.owner, owner)) co.done = true;
		}
	}
}
