// Stand-in for the Unity engine (UnityEngine): the transform, the value types and the engine
// services (time, random, input, application, player prefs, resources, debug log) the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// The world position adds only the parent's position; Unity also applies the parent's
			// rotation and scale, so rotated or scaled parents give different world positions
			// here.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>Keeps the world position, as Unity does.</summary>
		public void SetParent (Transform newParent)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			AttachQuiet (newParent);
			position = world;
			if (!was && gameObject.activeInHierarchy) gameObject.WakeTree ();
		}

		internal void AttachQuiet (Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
		}

		/// <summary>A child by name; "a/b" goes down.</summary>
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (var part in name.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	/// <summary>Kept as its Euler angles: the game only sets and reads those.</summary>
	public struct Quaternion
	{
		Vector3 angles;

		public static Quaternion identity { get { return new Quaternion (); } }
		/// <summary>
		/// Angles come back exactly as set; Unity returns Euler angles derived from a real
		/// quaternion and normalized to the 0 to 360 range.
		/// </summary>
		public Vector3 eulerAngles { get { return angles; } }

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { angles = new Vector3 (x, y, z) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
		public static Color black { get { return new Color (0, 0, 0); } }
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator != (Color x, Color y) { return !(x == y); }
		public override bool Equals (object o) { return o is Color c && this == c; }
		public override int GetHashCode () { return r.GetHashCode () ^ g.GetHashCode () ^ b.GetHashCode () ^ a.GetHashCode (); }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void Encapsulate (Bounds bounds)
		{
			Vector3 lo = min, hi = max, blo = bounds.min, bhi = bounds.max;
			var newMin = new Vector3 (Math.Min (lo.x, blo.x), Math.Min (lo.y, blo.y), Math.Min (lo.z, blo.z));
			var newMax = new Vector3 (Math.Max (hi.x, bhi.x), Math.Max (hi.y, bhi.y), Math.Max (hi.z, bhi.z));
			center = (newMin + newMax) / 2;
			size = newMax - newMin;
		}
	}

	public static class Mathf
	{
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Round (float f) { return (float)Math.Round (f, MidpointRounding.ToEven); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static float Clamp (float v, float min, float max) { return Math.Max (min, Math.Min (max, v)); }
		public static float Clamp01 (float v) { return Clamp (v, 0f, 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();

		public static void InitState (int seed) { rng = new System.Random (seed); }
		/// <summary>The maximum is excluded.</summary>
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		/// <summary>The maximum is included.</summary>
		public static float Range (float min, float max) { return min + (max - min) * (float)(rng.Next (0, 1000001) / 1000000.0); }
	}

	public static class Time
	{
		/// <summary>
		/// Always the fixed Host.frameTime of 0.02 seconds, where Unity reports the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.frameTime; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogException (Exception e) { Console.WriteLine ("Exception: " + e); }
	}

	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey (KeyCode key) { return Host.heldKeys.Contains (key); }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>Ends the current scene's objects, then the host builds the named one.</summary>
		public static void LoadLevel (string name)
		{
			// The old scene is destroyed and the new one built at once, inside this call; Unity
			// defers the level load until the next frame.
			Host.Reset ();
			loadedLevelName = name;
			Host.onLoadLevel?.Invoke (name);
		}

		/// <summary>Logs "application: quit" and tells the host, which ends the program.</summary>
		public static void Quit ()
		{
			Debug.Log ("application: quit");
			Host.onQuit?.Invoke ();
		}
	}

	/// <summary>Values in memory; Save writes them to a file (PLAYERPREFS_FILE, or PlayerPrefs.json here) read back at the next start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = Load ();

		public static string path {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? Path.Combine (Environment.CurrentDirectory, "PlayerPrefs.json"); }
		}

		static Dictionary<string, JsonElement> Load ()
		{
			if (!File.Exists (path)) return new Dictionary<string, JsonElement> ();
			return JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (path));
		}

		/// <summary>Stand-in only: forget what is in memory and read the saved file, as a new start would.</summary>
		public static void Reload () { values = Load (); }

		/// <summary>
		/// Values reach the file only when Save is called; Unity also writes player prefs to disk
		/// on its own when the application quits.
		/// </summary>
		public static void Save () { File.WriteAllText (path, JsonSerializer.Serialize (values)); }
		public static void DeleteKey (string key) { values.Remove (key); }

		public static int GetInt (string key, int defaultValue) { return values.TryGetValue (key, out var v) ? v.GetInt32 () : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = JsonSerializer.SerializeToElement (value); }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { return values.TryGetValue (key, out var v) ? v.GetSingle () : defaultValue; }
		public static void SetFloat (string key, float value) { values[key] = JsonSerializer.SerializeToElement (value); }
	}

	/// <summary>
	/// Builds the prefab kept as data in Resources/PATH.json beside the program: an object with
	/// "name", "components" ({"type", "fields"}) and "children"; a field value {"ref": "a/b"} points
	/// at an object of the same prefab by its path, "" being the root.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject> ();

		public static Object Load (string path)
		{
			if (loaded.TryGetValue (path, out var done)) return done;
			var file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists (file)) return null;
			var data = JsonDocument.Parse (File.ReadAllText (file)).RootElement;
			var fields = new List<(Component, JsonElement)> ();
			var root = Build (data, null, fields);
			foreach (var (c, f) in fields)
				foreach (var p in f.EnumerateObject ()) {
					var info = c.GetType ().GetField (p.Name) ?? throw new MissingFieldException (c.GetType ().Name, p.Name);
					info.SetValue (c, Value (p.Value, info.FieldType, root));
				}
			return loaded[path] = root;
		}

		static GameObject Build (JsonElement data, GameObject parent, List<(Component, JsonElement)> fields)
		{
			var go = Host.NewPrefab (data.GetProperty ("name").GetString (), parent);
			if (data.TryGetProperty ("components", out var comps))
				foreach (var c in comps.EnumerateArray ()) {
					var component = go.AddComponent (FindType (c.GetProperty ("type").GetString ()));
					if (c.TryGetProperty ("fields", out var f)) fields.Add ((component, f));
				}
			if (data.TryGetProperty ("children", out var children))
				foreach (var child in children.EnumerateArray ()) Build (child, go, fields);
			return go;
		}

		static Type FindType (string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type[] types;
				try { types = asm.GetTypes (); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where (t => t != null).ToArray (); }
				foreach (var t in types)
					if (t.Name == name && typeof (Component).IsAssignableFrom (t)) return t;
			}
			throw new TypeLoadException (name);
		}

		static object Value (JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty ("ref", out var path)) {
				var p = path.GetString ();
				var target = p == "" ? root : root.transform.Find (p).gameObject;
				return type == typeof (GameObject) ? target : (object)target.GetComponent (type);
			}
			if (type == typeof (Vector3) || type == typeof (Vector2)) {
				var n = v.EnumerateArray ().Select (e => e.GetSingle ()).ToArray ();
				var vec = new Vector3 (n[0], n[1], n.Length > 2 ? n[2] : 0);
				return type == typeof (Vector3) ? vec : (object)(Vector2)vec;
			}
			if (type.IsEnum) return Enum.Parse (type, v.GetString ());
			return JsonSerializer.Deserialize (v.GetRawText (), type);
		}
	}

	public class Renderer : Component
	{
		public Bounds bounds;
	}

	public class Camera : Behaviour { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class AudioClip : Object { }

	/// <summary>Playing a sound writes a log line.</summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// Nothing is played, and isPlaying stays true from then on, where Unity sets it back
			// to false when the clip ends.
			isPlaying = true;
			Debug.Log ("sound: " + name);
		}

		public void PlayOneShot (AudioClip oneShot)
		{
			Debug.Log ("sound: " + (oneShot ? oneShot.name : name));
		}
	}

	/// <summary>Alive for its duration of game time after Play.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		float playedAt = float.NegativeInfinity;

		public void Play () { playedAt = Host.time; }
		public bool isPlaying { get { return Host.time < playedAt + duration; } }
		public bool IsAlive (bool withChildren) { return isPlaying; }
	}

	[AttributeUsage (AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
