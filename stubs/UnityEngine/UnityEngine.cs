// Stand-in for the Unity engine, which can't be had here: a plain scene of GameObjects and their
// components, with only the members that the scripts, the start and the tests call. Engine runs the
// frames; devices (sound, vibration, log) print what they do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum PrimitiveType { Cube }

	public class GameObject {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name;
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		public GameObject gameObject => this;

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}
		public Component AddComponent (Type type) {
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			// UnityScript's top-level code runs once, when the script is added.
			if (component is MonoBehaviour) Engine.Send (component, "Main");
			return component;
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));
		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public static GameObject CreatePrimitive (PrimitiveType type) {
			var primitive = new GameObject (type.ToString ());
			primitive.AddComponent<Renderer> ();
			primitive.AddComponent<Collider> ();
			return primitive;
		}
		/// <summary>
		/// A tag that was never defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => scene.FindAll (o => o.active && o.tag == tag).ToArray ();
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}
	public class Behaviour : Component {
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
		// Nothing here has a parent, so local and world rotation are one value.
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		// The rotation applied to +z.
		public Vector3 forward {
			get {
				var q = rotation;
				return new Vector3 (2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
			}
		}
		// Turns forward towards the target: yaw, then pitch, no roll against the world's up.
		public void LookAt (Transform target, Vector3 up) {
			// The up argument is ignored and the world's up is always used, unlike Unity's LookAt,
			// which rolls to match it.
			float dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
			var yaw = Math.Atan2 (dx, dz) / 2;
			var pitch = Math.Atan2 (-dy, Math.Sqrt (dx * dx + dz * dz)) / 2;
			rotation = new Quaternion ((float)(Math.Cos (yaw) * Math.Sin (pitch)), (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				(float)(-Math.Sin (yaw) * Math.Sin (pitch)), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	// Raw components: writing one never renormalises the others.
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			var q = new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			var length = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / length, q.y / length, q.z / length, q.w / length);
		}
	}

	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		// The int range leaves out max; the float range takes any value between the two.
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Time {
		// One fixed frame of 1/60 s.
		public static float deltaTime => 1f / 60;
		internal static float time;
	}

	public class Collider : Component {
		public bool isTrigger;
	}
	public class Collision {
		public GameObject gameObject;
	}
	public class Rigidbody : Component {
		public float mass = 1;
	}
	public class Renderer : Component {
		public Material material = new Material ();
	}
	public class Material {
		public Shader shader;
		public Color color;
	}
	public class Shader {
		public string name;
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which gives null for a shader it can't
		/// find.
		/// </summary>
		public static Shader Find (string name) => new Shader { name = name };
	}
	public class Canvas : Behaviour { }
	public class TextMesh : Component {
		public string text;
	}
	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> ();
	}
	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public float speed = 1;
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;
	}
	public class AnimationState {
		public float speed = 1;
	}
	public class Animation : Behaviour, IEnumerable {
		public List<AnimationState> states = new List<AnimationState> ();
		public IEnumerator GetEnumerator () => states.GetEnumerator ();
	}

	// Plays for one second of game time; prints which of its object's sources it is.
	public class AudioSource : Behaviour {
		float playingUntil = -1;
		public bool isPlaying => Time.time < playingUntil;
		public void Play () {
			playingUntil = Time.time + 1;
			Console.WriteLine ("sound: " + gameObject.name + " source " + Array.IndexOf (gameObject.GetComponents<AudioSource> (), this));
		}
	}
	public static class Handheld {
		public static void Vibrate () { Console.WriteLine ("vibrate"); }
	}
	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// The engine's loop, for the host: Frame runs one frame, Clear empties the scene.
	public static class Engine {
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		public static void Frame () {
			var scripts = GameObject.scene.Where (o => o.active).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var script in scripts.Where (s => !s.started)) {
				script.started = true;
				Send (script, "Start");
			}
			Each (scripts, "Update");
			Contacts ();
			Each (scripts, "LateUpdate");
			Time.time += Time.deltaTime;
		}
		public static void Clear () {
			GameObject.scene.Clear ();
			contacts.Clear ();
			Time.time = 0;
		}
		internal static void Send (Component component, string message, params object[] args) {
			var method = component.GetType ().GetMethod (message);
			method?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
		}
		static void Each (List<MonoBehaviour> scripts, string message) {
			// Update and LateUpdate, and Start above, also reach scripts whose enabled is false,
			// unlike Unity, which skips disabled behaviours.
			foreach (var script in scripts.Where (s => s.gameObject.active)) Send (script, message);
		}
		static void SendAll (GameObject target, string message, object arg) {
			foreach (var script in target.GetComponents<MonoBehaviour> ()) Send (script, message, arg);
		}

		// Stands in for physics, with no forces: each collider is the box of its transform's position and scale.
		static void Contacts () {
			var colliders = GameObject.scene.Where (o => o.active).SelectMany (o => o.GetComponents<Collider> ()).ToList ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (Overlap (a.transform, b.transform) == contacts.Contains ((a, b))) continue;
					var trigger = a.isTrigger || b.isTrigger;
					if (contacts.Add ((a, b))) {
						SendAll (a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
						SendAll (b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { gameObject = a.gameObject });
					} else if (contacts.Remove ((a, b)) && !trigger) {
						SendAll (a.gameObject, "OnCollisionExit", new Collision { gameObject = b.gameObject });
						SendAll (b.gameObject, "OnCollisionExit", new Collision { gameObject = a.gameObject });
					}
				}
			}
		}
		static bool Overlap (Transform a, Transform b) =>
			Math.Abs (a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
			&& Math.Abs (a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
			&& Math.Abs (a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;
	}
}
