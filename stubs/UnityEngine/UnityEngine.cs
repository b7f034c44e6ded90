// Stand-in for the Unity engine, which is not here: only the members the game's scripts call, and
// Engine, the small API through which a host runs the frames. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString () { return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public class Object
	{
		// The first call for an object wins; later ones do not move its time.
		public static void Destroy (Object obj, float t)
		{
			if (!Engine.due.ContainsKey (obj)) Engine.due [obj] = Engine.time + t;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject ()
		{
			// The Transform is kept apart from the components list, so GetComponent<Transform>
			// gives null here, unlike Unity, which returns the object's Transform.
			transform = new Transform { gameObject = this };
			activeSelf = true;
			Engine.scene.Add (this);
		}

		public bool activeSelf { get; private set; }
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class Collider : Component { public bool enabled = true; }
	public class CapsuleCollider : Collider { }

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { bool value; bools.TryGetValue (name, out value); return value; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public void Stop () { isPlaying = false; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void LookAt (Vector3 target)
		{
			var d = target - position;
			eulerAngles = new Vector3 (Degrees (-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z))), Degrees (Math.Atan2 (d.x, d.z)), 0);
		}

		// Along the object's own axes: Unity turns a vector by z, then x, then y.
		public void Translate (Vector3 v)
		{
			double x = Radians (eulerAngles.x), y = Radians (eulerAngles.y), z = Radians (eulerAngles.z);
			double x1 = v.x * Math.Cos (z) - v.y * Math.Sin (z), y1 = v.x * Math.Sin (z) + v.y * Math.Cos (z);
			double y2 = y1 * Math.Cos (x) - v.z * Math.Sin (x), z2 = y1 * Math.Sin (x) + v.z * Math.Cos (x);
			position = position + new Vector3 ((float)(x1 * Math.Cos (y) + z2 * Math.Sin (y)), (float)y2, (float)(z2 * Math.Cos (y) - x1 * Math.Sin (y)));
		}

		static float Degrees (double radians) { return (float)(radians * 180 / Math.PI); }
		static double Radians (float degrees) { return degrees * Math.PI / 180; }
	}

	public static class Time { public static float deltaTime; }

	public static class Input
	{
		internal static KeyCode? down;
		public static bool GetKeyDown (KeyCode key) { return down == key; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Application
	{
		public static bool quit { get; private set; }
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Prints the address instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
		public static void Quit () { quit = true; Console.WriteLine ("quit"); }

		public static void LoadLevel (int index)
		{
			Engine.Clear ();
			loadedLevel = index;
			Console.WriteLine ("scene " + index + " loaded");
			Engine.build?.Invoke (index);
		}

		internal static void Reset () { quit = false; loadedLevel = 0; }
	}

	// No Java here: the C# class of that full name stands in, and its methods are called by name.
	public class AndroidJavaObject
	{
		object target;

		public AndroidJavaObject (string className, params object[] args) { target = Activator.CreateInstance (Type.GetType (className), args); }

		public void Call (string methodName, params object[] args) { Call<object> (methodName, args); }
		public T Call<T> (string methodName, params object[] args) { return (T)target.GetType ().GetMethod (methodName).Invoke (target, args); }
	}

	/// <summary>
	/// The engine's frame, for the host; not Unity's API. build makes the objects of a loaded scene.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject> ();
		public static Action<int> build;
		internal static float time;
		internal static Dictionary<Object, float> due = new Dictionary<Object, float> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static KeyCode? pressed;

		public static void Press (KeyCode key) { pressed = key; }

		public static void Reset ()
		{
			Clear ();
			PlayerPrefs.ints.Clear ();
			Application.Reset ();
		}

		internal static void Clear ()
		{
			scene.Clear ();
			due.Clear ();
			touching.Clear ();
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			Input.down = pressed;
			pressed = null;
			foreach (var component in Live ().Where (c => !c.started)) {
				component.started = true;
				Send (component, "Awake");
				Send (component, "Start");
			}
			foreach (var component in Live ()) Send (component, "Update");

			var colliders = Live ().OfType<Collider> ().Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			// Trigger entry is judged only by the objects' positions lying within one unit, with
			// no collider shape, trigger flag or Rigidbody, unlike Unity, which tests collider
			// volumes and needs one of the pair to be a trigger and one to have a Rigidbody.
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a != b && (a.transform.position - b.transform.position).magnitude <= 1 && now.Add ((a, b)) && !touching.Contains ((a, b)))
						foreach (var component in a.gameObject.components.ToList ()) Send (component, "OnTriggerEnter", b);
			touching = now;

			// A destroyed GameObject leaves the scene; a destroyed component only loses its entry
			// and stays on its object, unlike Unity, which removes the component.
			foreach (var entry in due.Where (d => d.Value <= time).ToList ()) {
				scene.Remove (entry.Key as GameObject);
				due.Remove (entry.Key);
			}
		}

		static List<Component> Live () { return scene.Where (g => g.activeSelf).SelectMany (g => g.components).ToList (); }

		static void Send (Component component, string message, params object[] args)
		{
			var method = component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke (component, args);
		}
	}
}
