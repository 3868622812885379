// Stand-in for the Unity engine, which can't be had here and is not rebuilt: the members the game's scripts call,
// and Host, the frame loop that the start (example/) runs in the Unity player's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		static object Live (Object o) => o is null || o.destroyed ? null : o;
		public static bool operator == (Object a, Object b) => Live (a) == Live (b);
		public static bool operator != (Object a, Object b) => Live (a) != Live (b);
		public static implicit operator bool (Object o) => Live (o) != null;
		/// <summary>
		/// Destruction is immediate here, and the argument is cast to GameObject, so passing a
		/// component throws. Unity defers destruction to the end of the frame and can destroy a
		/// single component.
		/// </summary>
		public static void Destroy (Object o) => ((GameObject)o).Kill ();
		public static void DontDestroyOnLoad (Object o) => ((GameObject)o).keep = true;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> comps = new List<Component> ();
		internal bool keep;
		bool active = true;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform> ();
			all.Add (this);
		}

		public bool activeSelf => active;
		internal bool Live => active && !destroyed && (transform.parent == null || transform.parent.gameObject.Live);

		public static GameObject Find (string name) => all.FirstOrDefault (g => g.Live && g.name == name);

		/// <summary>
		/// Awake and OnEnable wait for the next Frame or SetActive here, whereas Unity calls them
		/// inside AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			comps.Add (c);
			return c;
		}

		public T GetComponent<T> () => comps.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// Only this object's own behaviours get OnEnable or OnDisable here; Unity also sends them
		/// to the components of its active children.
		/// </summary>
		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			foreach (var b in comps.OfType<Behaviour> ().ToArray ()) {
				if (value && !b.woke)
					b.Wake ();
				else if (b.woke && b.enabled)
					b.Call (value ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity.
		/// </summary>
		internal void Kill ()
		{
			if (destroyed)
				return;
			SetActive (false);
			destroyed = true;
			comps.ForEach (c => c.destroyed = true);
			transform.kids.ToList ().ForEach (t => t.gameObject.Kill ());
			all.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool woke, started;

		public bool enabled {
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				if (woke && gameObject.Live)
					Call (value ? "OnEnable" : "OnDisable");
			}
		}

		internal void Wake ()
		{
			woke = true;
			Call ("Awake");
			if (on && !destroyed)
				Call ("OnEnable");
		}

		// Calls a script's message (Awake, Start, Update...) when it has one.
		internal void Call (string message)
		{
			var m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Host.Safe (() => m.Invoke (this, null));
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) => new Coroutine (this, routine).Step ();
		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null));
		public void StopCoroutine (IEnumerator routine) => Host.routines.RemoveAll (c => c.routine == routine);
		public static void print (object message) => Debug.Log (message);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;
		internal int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			Host.routines.Add (this);
		}

		// Runs to the next yield, at most once a frame; a coroutine of a destroyed object stops.
		internal void Step ()
		{
			bool more = false;
			frame = Host.frames;
			// Only destruction stops a coroutine here; Unity also stops it when the owner's
			// GameObject is deactivated.
			if (owner)
				Host.Safe (() => more = routine.MoveNext ());
			if (more)
				until = Host.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else
				Host.routines.Remove (this);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Transform parent;
		internal List<Transform> kids = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1), eulerAngles;
		public int childCount => kids.Count;
		public Transform GetChild (int index) => kids[index];
		/// <summary>
		/// Adds the angles to eulerAngles, whereas Unity rotates by a quaternion in local space, so
		/// the results differ once rotations combine.
		/// </summary>
		public void Rotate (Vector3 eulers) => eulerAngles += eulers;

		public void SetParent (Transform p)
		{
			parent?.kids.Remove (this);
			parent = p;
			// A null parent throws here, while Unity accepts null to unparent.
			p.kids.Add (this);
		}
	}

	public class RectTransform : Transform { }

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString () => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public record struct Color (float r, float g, float b, float a)
	{
		public static Color red => new Color (1, 0, 0, 1);
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Host.key == key;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0) => Host.prefs.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt (string key, int value) => Host.prefs[key] = value;
		public static string GetString (string key) => Host.prefs.TryGetValue (key, out var v) && v is string s ? s : "";
		public static void SetString (string key, string value) => Host.prefs[key] = value;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first enabled camera on a live object; Unity picks an enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => GameObject.all.Where (g => g.Live).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled);
	}

	public class AudioClip : Object { }

	// No sound device here: it plays nothing.
	public class AudioSource : Behaviour
	{
		public bool mute;
		public void PlayOneShot (AudioClip clip, float volumeScale) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class HideInInspector : Attribute { }

	// The Unity player's part: the build's scenes and their builders, the keys, and one frame a call to Frame.
	public static class Host
	{
		public static List<string> Scenes = new List<string> ();
		public static Dictionary<string, Action> Builders = new Dictionary<string, Action> ();
		internal static SortedDictionary<string, object> prefs = new SortedDictionary<string, object> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<Action> later = new List<Action> ();
		internal static event Action tick;
		internal static string scene, pending;
		internal static KeyCode key, next;
		internal static double time;
		internal static int frames;

		public static void Press (KeyCode k) => next = k;

		// Runs frames of 1/50 s for that long.
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds * 50); i++)
				Frame (0.02f);
		}

		// The components of active objects, each looked at when it is reached.
		internal static IEnumerable<Behaviour> Behaviours () => GameObject.all.ToArray ().Where (g => g.Live).SelectMany (g => g.comps.OfType<Behaviour> ().ToArray ()).Where (b => b && b.gameObject.Live);

		public static void Frame (float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			frames++;
			key = next;
			next = KeyCode.None;
			var due = later.ToArray ();
			later.Clear ();
			foreach (var a in due)
				Safe (a);
			foreach (var b in Behaviours ().Where (b => !b.woke))
				b.Wake ();
			foreach (var b in Behaviours ().Where (b => b.enabled && !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in Behaviours ().Where (b => b.enabled && b.started))
				b.Call ("Update");
			tick?.Invoke ();
			foreach (var c in routines.ToArray ().Where (c => time >= c.until && c.frame < frames))
				c.Step ();
			if (pending == null)
				return;
			scene = pending;
			pending = null;
			foreach (var g in GameObject.all.ToArray ().Where (g => !g.keep))
				g.Kill ();
			Debug.Log ("Scene loaded: " + scene);
			if (Builders.TryGetValue (scene, out var build))
				build ();
		}

		// Starts again from nothing: every object destroyed and PlayerPrefs cleared.
		public static void Reset ()
		{
			GameObject.all.ToList ().ForEach (g => g.Kill ());
			prefs.Clear ();
			routines.Clear ();
			later.Clear ();
			scene = pending = null;
			key = next = KeyCode.None;
			Time.timeScale = 1;
		}

		// An exception from a script is logged and the frame goes on, as in Unity.
		internal static void Safe (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				e = e is TargetInvocationException ? e.InnerException : e;
				Debug.Log (e.GetType ().Name + ": " + e.Message);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	// A load asked for during a frame happens at its end.
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) => Host.pending = sceneName;
		public static void LoadSceneAsync (string sceneName) => LoadScene (sceneName);
		public static void LoadSceneAsync (int sceneBuildIndex) => LoadScene (Host.Scenes[sceneBuildIndex]);
		public static Scene GetActiveScene () => new Scene { name = Host.scene, buildIndex = Host.Scenes.IndexOf (Host.scene) };
	}
}
