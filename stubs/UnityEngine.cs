// Stand-in for the Unity engine: a plain replacement, written from the scripts' own calls, with only
// the members that src/ and the example host use. No rendering, physics engine or sound device; the
// host drives the frame loop through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null converts to false here, whereas Unity's Object also converts a destroyed
		/// object to false.
		/// </summary>
		public static implicit operator bool (Object o) => (object)o != null;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The clone here is a new empty GameObject with only a name, tag and pose, whereas
			// Unity's Instantiate copies the original's components and children.
			var g = new GameObject (original.name + "(Clone)") { tag = ((GameObject)original).tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation> ();
		public IEnumerable<Component> allComponents => components;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			// Awake runs on every AddComponent here, even on an inactive object, whereas Unity
			// delays Awake until the object is active.
			Engine.Call (c, "Awake");
			return c;
		}

		public static GameObject FindWithTag (string tag) => Engine.objects.Find (g => g.tag == tag && g.activeInHierarchy);

		/// <summary>
		/// A method that no script has is skipped silently here, whereas Unity's SendMessage by
		/// default logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var m in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Call (m, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => GetComponent<AudioSource> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		readonly List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)> ();

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, Time.frameCount));
		}

		public void StartCoroutine (string methodName)
		{
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.ReturnType == typeof(IEnumerator))
				StartCoroutine ((IEnumerator)m.Invoke (this, null));
		}

		public void StopAllCoroutines () => routines.Clear ();

		// A routine waits while its yielded instruction keeps waiting, and never resumes in the frame it yielded.
		internal void StepCoroutines ()
		{
			foreach (var r in routines.ToArray ())
				if (routines.Contains (r) && r.frame != Time.frameCount && !(r.routine.Current is YieldInstruction y && y.keepWaiting)) {
					routines.Remove (r);
					try {
						if (r.routine.MoveNext ())
							routines.Add ((r.routine, Time.frameCount));
					} catch (Exception e) {
						Debug.Log (e);
					}
				}
		}
	}

	public class YieldInstruction
	{
		internal virtual bool keepWaiting => false;
	}

	public class WaitForSeconds : YieldInstruction
	{
		readonly float until;
		public WaitForSeconds (float seconds) => until = Time.time + seconds;
		internal override bool keepWaiting => Time.time < until;
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime (float seconds) => until = Time.realtimeSinceStartup + seconds;
		internal override bool keepWaiting => Time.realtimeSinceStartup < until;
	}

	/// <summary>The engine's part, for the host: the scene's objects and one frame of the loop.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();

		public static void Clear () => objects.Clear ();

		public static void Frame (float seconds)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var m in Scripts ().Where (m => m.enabled && !m.started)) {
				m.started = true;
				Call (m, "Start");
			}
			foreach (var m in Scripts ().Where (m => m.enabled))
				Call (m, "Update");
			foreach (var m in Scripts ())
				m.StepCoroutines ();
			Input.keyUp = KeyCode.None;
			Input.mouseButtonDown = false;
		}

		static IEnumerable<MonoBehaviour> Scripts () =>
			objects.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToArray ().Where (m => g.activeInHierarchy));

		// Calls a script's callback by name, as the engine does; an exception is logged and play goes on.
		internal static void Call (Component c, string method, object value = null)
		{
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		readonly List<Transform> children = new List<Transform> ();

		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value.x, value.y, value.z); }
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);

		public void SetParent (Transform p)
		{
			// Parenting only records the link here: the child's position stays a separate world
			// value and does not follow later moves of the parent, whereas Unity moves children
			// with their parent.
			parent = p;
			p.children.Add (this);
		}

		public Transform GetChild (int index) => children [index];
		public Transform FindChild (string name) => children.Find (c => c.name == name);

		public void LookAt (Transform target)
		{
			var d = target.position - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler ((float)(Math.Atan2 (-d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static float Angle (Vector3 from, Vector3 to)
		{
			float m = from.magnitude * to.magnitude;
			return m == 0 ? 0 : (float)(Math.Acos (Math.Clamp ((from.x * to.x + from.y * to.y + from.z * to.z) / m, -1, 1)) * 180 / Math.PI);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		static Quaternion Axis (float degrees, float ax, float ay, float az)
		{
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);

		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Clamp (-2 * (y * z - w * x), -1, 1));
				double ey = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion (v.x, v.y, v.z, 0) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double wa = 1 - t, wb = t;
			if (dot < 0.9995) {
				double angle = Math.Acos (dot), s = Math.Sin (angle);
				wa = Math.Sin ((1 - t) * angle) / s;
				wb = Math.Sin (t * angle) / s;
			}
			var q = new Quaternion ((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public static class Mathf
	{
		public static int Max (int a, int b) => Math.Max (a, b);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, realtimeSinceStartup;
		public static int frameCount;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs here live only in memory and hold only ints, whereas Unity's PlayerPrefs are saved
		/// to disk.
		/// </summary>
		public static readonly Dictionary<string, int> saved = new Dictionary<string, int> ();
		public static int GetInt (string key) => saved.TryGetValue (key, out int v) ? v : 0;
		public static void SetInt (string key, int value) => saved [key] = value;
		public static void DeleteAll () => saved.Clear ();
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;
		// The level asked for this frame, a name or a build index; the host loads it at the frame's end.
		public static object levelToLoad;

		public static void LoadLevel (string name) => levelToLoad = name;
		public static void LoadLevel (int index) => levelToLoad = index;
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// Set by the host for one frame.
		public static KeyCode keyUp;
		public static bool mouseButtonDown;
		public static Vector3 mousePosition;

		public static bool GetKeyUp (KeyCode key) => key == keyUp;
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseButtonDown;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Screen and world share coordinates: the hit is the first enabled box holding the point on x and y.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			var box = Engine.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<BoxCollider> ()).FirstOrDefault (b => b && b.enabled
				&& Math.Abs (ray.origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs (ray.origin.y - b.transform.position.y) <= b.size.y / 2);
			hit = new RaycastHit { collider = box };
			return box;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> ();
		public Ray ScreenPointToRay (Vector3 position) => new Ray { origin = position };
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Transform transform => gameObject.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// No sound device here.
		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once set here, whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
	}

	public class HideInInspector : Attribute
	{
	}

	public class AndroidJavaObject
	{
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
