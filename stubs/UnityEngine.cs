// Stand-in for the Unity engine, which runs only inside Unity: the members that the scripts call, and
// the smallest runtime that runs them as Unity does. A host fills Application.scenes and calls
// Application.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {
}

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum ForceMode2D { Impulse }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion { public static Quaternion identity; }
	public class AndroidJavaObject { }
	public class Collision2D { public GameObject gameObject; }
	public static class Time { public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f, time; }
	public static class Debug { public static void Log (object message) { Console.WriteLine (message); } }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Input {
		public static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the life of the process, whereas Unity's
		/// PlayerPrefs keep them on disk between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.TryGetValue (key, out int value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Application {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> (StringComparer.OrdinalIgnoreCase);
		public static string loadedLevelName;
		public static bool quitting;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(float, Action)> timers = new List<(float, Action)> ();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();
		static string next;
		static float fixedTime;

		public static void LoadLevel (string name) { next = name; }
		public static void Quit () { quitting = true; }

		// One frame; the host's input events (clicks, buttons) come before Update, as Unity sends them.
		// FixedUpdate runs once for each fixed step that is due: none in a frame when frames come faster.
		public static void Frame (Action events = null) {
			if (next != null) {
				objects.Clear ();
				timers.Clear ();
				loadedLevelName = scenes.Keys.First (name => scenes.Comparer.Equals (name, next));
				next = null;
				scenes [loadedLevelName] ();
			}
			foreach (var c in Object.FindObjectsOfType<Component> ().Where (c => !c.started)) {
				c.started = true;
				c.Send ("Start");
			}
			for (; fixedTime <= Time.time; fixedTime += Time.fixedDeltaTime)
				Send ("FixedUpdate");
			// Gravity is added each frame with deltaTime and ignores mass and gravity scale,
			// unlike Unity, which moves bodies in its fixed physics steps.
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D> ()) {
				body.velocity.y -= 9.81f * Time.deltaTime;
				Vector3 p = body.transform.position;
				body.transform.position = new Vector2 (p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime);
			}
			var boxes = Object.FindObjectsOfType<BoxCollider2D> ();
			var now = new HashSet<(GameObject, GameObject)> ();
			foreach (var a in boxes) {
				Vector3 p = a.transform.position;
				foreach (var b in boxes) {
					Vector3 q = b.transform.position;
					// Any two overlapping boxes get OnCollisionEnter2D here, even without a
					// Rigidbody2D, whereas Unity sends it only when a Rigidbody2D takes part.
					if (a != b && Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y
						&& now.Add ((a.gameObject, b.gameObject)) && !touching.Contains ((a.gameObject, b.gameObject)))
						a.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
				}
			}
			touching = now;
			events?.Invoke ();
			Send ("Update");
			foreach (var timer in timers.Where (t => t.Item1 <= Time.time).ToList ()) {
				timers.Remove (timer);
				timer.Item2 ();
			}
			Send ("LateUpdate");
			Input.down.Clear ();
			Time.time += Time.deltaTime;
		}

		static void Send (string message) { foreach (var c in Object.FindObjectsOfType<Component> ()) c.Send (message); }

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				timers.Add ((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), () => Resume (routine)));
		}
	}

	public class Object {
		public string name;

		public static T[] FindObjectsOfType<T> () {
			return Application.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().ToArray ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = original.Copy (null);
			copy.prefab = false;
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Removal happens on a timer that is checked after Update, and no OnDestroy is sent,
		/// whereas Unity calls OnDestroy on the object it destroys.
		/// </summary>
		public static void Destroy (GameObject obj, float t) { Application.timers.Add ((Time.time + t, () => Application.objects.Remove (obj))); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true, prefab; // a prefab is out of play until Instantiate copies it
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, params Type[] types) {
			this.name = name;
			Application.objects.Add (this);
			transform = (Transform)AddComponent (typeof(Transform));
			foreach (var type in types)
				AddComponent (type);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return FindObjectsOfType<Transform> ().Select (t => t.gameObject).Where (o => o.tag == tag).ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public void SetActive (bool value) { activeSelf = value; }
		public void SendMessage (string message, object value = null) { foreach (var c in components.ToList ()) c.Send (message, value); }

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		internal GameObject Copy (Transform parent) {
			var copy = (GameObject)MemberwiseClone ();
			Application.objects.Add (copy);
			copy.components = components.Select (c => c.Clone (copy)).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.children = new List<Transform> ();
			copy.transform.parent = parent;
			foreach (var child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public bool active { set { gameObject.SetActive (value); } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		// Unity's messages are found by name, private methods too.
		internal void Send (string message, object value = null) {
			var method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && gameObject.activeInHierarchy)
				method.Invoke (this, value == null ? null : new[] { value });
		}

		internal Component Clone (GameObject owner) {
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) { Application.Resume (routine); }
	}

	public class Transform : Component {
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1), eulerAngles;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		Vector2 lossyScale {
			get {
				Vector2 s = parentTransform == null ? new Vector2 (1, 1) : parentTransform.lossyScale;
				return new Vector2 (s.x * localScale.x, s.y * localScale.y);
			}
		}

		// The parent's position and scale applied to localPosition: a negative x scale mirrors.
		public Vector3 position {
			// Rotation is ignored here, unlike Unity, where a parent's rotation also turns a
			// child's world position.
			get {
				if (parentTransform == null)
					return localPosition;
				Vector3 o = parentTransform.position;
				Vector2 s = parentTransform.lossyScale;
				return new Vector2 (o.x + localPosition.x * s.x, o.y + localPosition.y * s.y);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 o = parentTransform.position;
				Vector2 s = parentTransform.lossyScale;
				localPosition = new Vector2 ((value.x - o.x) / s.x, (value.y - o.y) / s.y);
			}
		}

		/// <summary>
		/// Only a direct child's exact name matches here, whereas Unity's Transform.Find also takes
		/// a path such as "a/b".
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }
		public void Rotate (float x, float y, float z) { eulerAngles = new Vector3 (eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z); }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public void AddForce (Vector2 force, ForceMode2D mode) { velocity = new Vector2 (velocity.x + force.x, velocity.y + force.y); }
	}

	public class BoxCollider2D : Component { public Vector2 size = new Vector2 (1, 1); }
	public class SpriteRenderer : Component { public bool enabled = true; }
	public class AudioClip : Object { }

	public class Animator : Component {
		public void SetTrigger (string name) { Console.WriteLine ("animation " + name); }
	}

	public class AudioSource : Component {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine ("sound " + clip.name); }
	}
}
