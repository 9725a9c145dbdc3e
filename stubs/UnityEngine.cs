// Stand-in for the Unity engine, which cannot be had here and is not rebuilt: only the members of
// UnityEngine and UnityEngine.UI that the scripts, the example and the tests call, behaving plainly.
// Engine is the host's part: it clears the scene and runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		public void Set (float x, float y, float z) { this = new Vector3 (x, y, z); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator - (Vector3 a) { return a * -1f; }

		public override string ToString () { return FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	// Kept, not applied: forward and up stay the world's axes.
	public struct Quaternion {
	}

	public struct Bounds {
		public Vector3 center, extents;
	}

	public class Object {

		// Copies the object and its components; the copies start on the next frame.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.components = original.components.Select (c => c.Copy (copy)).ToList ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {

		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();

		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			scene.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new () {
			// Awake waits for the next Engine.Frame here; Unity calls it inside AddComponent on an
			// active object.
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		// Calls the method of that name on each script of this object that has one.
		public void SendMessage (string methodName, object value) {
			// An object with no such method is silently passed over, while Unity's SendMessage
			// logs an error by default.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				b.Send (methodName, value);
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (o => o.activeSelf && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// An undefined tag gives an empty array here, while Unity throws.
			return scene.Where (o => o.activeSelf && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {

		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Copy (GameObject owner) {
			Component copy = (Component) MemberwiseClone ();
			copy.gameObject = owner;
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation;

		public Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }
		public Vector3 up { get { return Vector3.up; } }
	}

	public class MonoBehaviour : Component {

		internal void Send (string name, object value = null) {
			MethodInfo m = GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds (time);
			do {
				Send (methodName);
				yield return new WaitForSeconds (repeatRate);
			} while (repeatRate > 0f);
		}

		// Runs the routine up to its first yield, as the engine does.
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Timer { routine = routine }); }
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody : Component {

		/// <summary>
		/// Velocity never moves the object and gravity never changes it here, unlike Unity's
		/// physics step.
		/// </summary>
		public Vector3 velocity;

		// Mass 1 and one step: the force is added to the velocity.
		public void AddForce (Vector3 force) { velocity = velocity + force; }

		public void MovePosition (Vector3 position) { transform.position = position; }
	}

	public struct AnimatorStateInfo {

		internal string state;

		public bool IsName (string name) { return state == name; }
	}

	// Keeps the parameters set and the state played last.
	public class Animator : Component {

		string state;
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		/// <summary>
		/// The state changes at once here; Unity switches it at the Animator's next update.
		/// </summary>
		public void Play (string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { state = state }; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		/// <summary>
		/// A parameter never set throws here; Unity returns 0 and logs a warning.
		/// </summary>
		public float GetFloat (string name) { return (float) parameters[name]; }
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public bool GetBool (string name) { return (bool) parameters[name]; }
	}

	// A box of the given size around the object's position.
	public class Collider : Component {

		public Vector3 size;

		public Bounds bounds { get { return new Bounds { center = transform.position, extents = size * 0.5f }; } }
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class ParticleSystem : Component {

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioSource : Component {

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true for good here; Unity clears it when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public static class Physics {

		// Hits the bounds of an active collider within maxDistance, past the ray's start (not from inside).
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance) {
			float[] p = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (Collider c in GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<Collider> ())) {
				Bounds b = c.bounds;
				float[] mid = { b.center.x, b.center.y, b.center.z }, half = { b.extents.x, b.extents.y, b.extents.z };
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float lo = (mid[i] - half[i] - p[i]) / d[i], hi = (mid[i] + half[i] - p[i]) / d[i];
					near = Math.Max (near, Math.Min (lo, hi));
					far = Math.Min (far, Math.Max (lo, hi));
				}
				if (near > 0f && near <= far)
					return true;
			}
			return false;
		}
	}

	public static class Input {

		internal static HashSet<string> held = new HashSet<string> (), down = new HashSet<string> ();

		public static bool GetKey (string name) { return held.Contains (name); }
		public static bool GetKeyDown (string name) { return down.Contains (name); }

		// The host's part: a pressed key is down for the next frame and held until it is let go.
		public static void SetKey (string name, bool pressed) {
			if (!pressed)
				held.Remove (name);
			else if (held.Add (name))
				down.Add (name);
		}
	}

	public static class Time {

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Random {

		static System.Random generator = new System.Random ();

		public static int Range (int min, int max) { return generator.Next (min, max); }
	}

	public static class Debug {

		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Engine {

		internal class Timer {
			public IEnumerator routine;
			public double due;
		}

		internal static double time;
		internal static List<Timer> timers = new List<Timer> ();

		// An empty scene at timeScale 1.
		public static void Clear () {
			GameObject.scene.Clear ();
			timers.Clear ();
			time = 0;
			Time.timeScale = 1f;
			Input.held.Clear ();
			ETCInput.axes.Clear ();
			ChartboostSDK.Chartboost.requests = 0;
		}

		// One frame of the given seconds, scaled by timeScale: Invoke and WaitForSeconds count it.
		public static void Frame (float seconds) {
			List<MonoBehaviour> active = GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			List<MonoBehaviour> fresh = active.Where (b => !b.started).ToList ();
			fresh.ForEach (b => b.Send ("Awake"));
			fresh.ForEach (b => { b.started = true; b.Send ("Start"); });
			Time.deltaTime = seconds * Time.timeScale;
			// FixedUpdate runs once per frame with Time.deltaTime here, even at timeScale 0; Unity
			// runs it on a fixed step, zero or more times per frame.
			active.ForEach (b => b.Send ("FixedUpdate"));
			active.ForEach (b => b.Send ("Update"));
			time += Time.deltaTime;
			// Routines go on after their object is deactivated; Unity stops an object's coroutines
			// when it is deactivated.
			timers.Where (t => t.due <= time).ToList ().ForEach (Resume);
			active.ForEach (b => b.Send ("LateUpdate"));
			Input.down.Clear ();
		}

		internal static void Resume (Timer t) {
			timers.Remove (t);
			if (t.routine.MoveNext ()) {
				t.due = time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0f);
				timers.Add (t);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Component {

		float fill = 1f;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Slider : Component {
	}
}
