// Stand-in for the Unity engine: the parts of UnityEngine, UnityEngine.UI and
// UnityEngine.SceneManagement that the game's scripts call, and Engine, a small frame loop that
// plays the engine's part (Start, FixedUpdate, Update and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Destruction happens at once here and the object is cast to GameObject; Unity delays
		/// destruction until after the current Update loop and also destroys components.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = (GameObject)obj;
			go.transform.SetParent (null);
			foreach (GameObject g in go.Tree ()) {
				g.destroyed = true;
				Engine.objects.Remove (g);
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ())
					b.routines.Clear ();
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
			if (!value)
				foreach (GameObject g in Tree ())
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ())
						b.routines.Clear ();
		}

		internal IEnumerable<GameObject> Tree () {
			return new[] { this }.Concat (transform.children.SelectMany (c => c.gameObject.Tree ()));
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// In this stub a tag that is not defined gives null, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<Routine> routines = new List<Routine> ();
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			StartCoroutine (routine, null);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine ((IEnumerator)Engine.Method (this, methodName).Invoke (this, null), methodName);
		}

		void StartCoroutine (IEnumerator routine, string methodName) {
			Routine r = new Routine { body = routine, name = methodName };
			routines.Add (r);
			Step (r);
		}

		public void StopCoroutine (string methodName) {
			routines.RemoveAll (r => r.name == methodName);
		}

		internal void Step (Routine r) {
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
			r.frame = Time.frameCount;
		}
	}

	class Routine {
		public IEnumerator body;
		public string name;
		public double wakeAt;
		public int frame;
	}

	/// <summary>The host's frame loop: Frame runs one frame of the given length, Run frames for a span.</summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static double fixedTime;
		const float FixedStep = 0.02f;

		public static void Run (float seconds, float step = 0.02f) {
			for (int i = 0; i < Math.Round (seconds / step); i++)
				Frame (step);
		}

		public static void Frame (float seconds = 0.02f) {
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in Live ())
				if (!b.started) {
					b.started = true;
					Call (b, "Start");
				}
			while (fixedTime + FixedStep <= Time.now + 1e-6) {
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				foreach (MonoBehaviour b in Live ())
					Call (b, "FixedUpdate");
			}
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour b in Live ())
				Call (b, "Update");
			foreach (MonoBehaviour b in Live (false))
				foreach (Routine r in b.routines.ToArray ())
					if (b.routines.Contains (r) && r.frame < Time.frameCount && Time.now + 1e-6 >= r.wakeAt)
						b.Step (r);
		}

		static IEnumerable<MonoBehaviour> Live (bool enabledOnly = true) {
			return objects.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ())
				.Where (b => !b.gameObject.destroyed && b.gameObject.activeInHierarchy && (b.enabled || !enabledOnly));
		}

		internal static MethodInfo Method (MonoBehaviour b, string name) {
			return b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static void Call (MonoBehaviour b, string name) {
			if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled)
				Method (b, name)?.Invoke (b, null);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field that children do not follow, unlike Unity, whose world position moves with
		/// the parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localEulerAngles;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();

		public Quaternion rotation {
			// The rotation only wraps the local Euler angles, unlike Unity's world rotation, which
			// includes the parents' rotation.
			get { return new Quaternion (localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void SetParent (Transform newParent) {
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float x, float y, float z) {
			localEulerAngles = new Vector3 (localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
		}
	}

	public record struct Vector3 (float x, float y, float z);
	public record struct Quaternion (Vector3 eulerAngles);
	public record struct Color (float r, float g, float b, float a);

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		// Game time, kept in double so that long runs do not drift against the waits.
		internal static double now;
		public static int frameCount;
	}

	public static class Mathf {
		public static float Clamp01 (float value) {
			return Math.Clamp (value, 0f, 1f);
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}

		public static int CeilToInt (float f) {
			return (int)Math.Ceiling (f);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return values.TryGetValue (key, out int value) ? value : 0;
		}

		/// <summary>
		/// The values are kept in memory only, unlike Unity, which saves them between runs.
		/// </summary>
		public static void SetInt (string key, int value) {
			values [key] = value;
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {
		}
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animator : Behaviour {
		public bool applyRootMotion;
		public string trigger;

		public void SetTrigger (string name) {
			trigger = name;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float level = 1;
		bool playing;
		double startAt;

		public float volume {
			get { return level; }
			set { level = Mathf.Clamp01 (value); }
		}

		/// <summary>
		/// This stays true after the clip's length until Stop is called, unlike Unity, where a clip
		/// that does not loop stops on its own.
		/// </summary>
		public bool isPlaying { get { return playing && Time.now + 1e-6 >= startAt; } }

		public void Play () {
			PlayDelayed (0);
		}

		public void PlayDelayed (float delay) {
			playing = true;
			startAt = Time.now + delay;
		}

		public void Stop () {
			playing = false;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active;

		public static Scene GetActiveScene () {
			return active;
		}

		/// <summary>There are no scene files: the objects of the scene before are destroyed.</summary>
		public static void LoadScene (string sceneName) {
			// Unity loads the new scene in the next frame; here the old objects are destroyed at
			// once.
			foreach (GameObject g in Engine.objects.ToArray ())
				if (!g.destroyed)
					Object.Destroy (g);
			active.name = sceneName;
		}
	}
}
