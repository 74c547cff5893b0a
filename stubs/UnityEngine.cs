// Stand-in for the Unity engine: the members the game calls, run as the engine runs them; Engine is the host's side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			if (ReferenceEquals (a, b))
				return true;
			if (a is null)
				return b.destroyed;
			return b is null && a.destroyed;
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object o) { return ReferenceEquals (this, o); }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		/// <summary>
		/// Casts its argument to GameObject, so a component passed here throws
		/// InvalidCastException. Unity instead clones the component's whole object and returns the
		/// matching component copy.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = ((GameObject)original).Clone (map, null);
			foreach (Component c in map.Values.OfType<Component> ().Where (c => !(c is Transform)))
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out Object mapped))
							f.SetValue (c, mapped);
			copy.Refresh ();
			return copy;
		}

		/// <summary>
		/// Destroys at once, running OnDisable and OnDestroy before returning; Unity defers the
		/// destruction until after the current frame's update loop. Any other Object, such as a
		/// Sprite, is ignored here, whereas Unity destroys it.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go)
				go.Destroy ();
			else if (obj is Component c)
				c.Destroy ();
		}

		public static Object FindObjectOfType (Type type)
		{
			return Engine.Objects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).FirstOrDefault (type.IsInstanceOfType);
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws here. Unity accepts a component and
		/// keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool asset, kept;
		bool self = true;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { return self && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject (string name) : this (name, false) { }

		internal GameObject (string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = (Transform)Attach (new Transform ());
			if (!asset)
				Engine.roots.Add (this);
		}

		Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type));
			Refresh ();
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public void SetActive (bool value)
		{
			self = value;
			Refresh ();
		}

		internal void Refresh ()
		{
			bool active = activeInHierarchy;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Refresh (active);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Refresh ();
		}

		internal IEnumerable<GameObject> Tree ()
		{
			return new[] { this }.Concat (transform.children.ToArray ().SelectMany (c => c.gameObject.Tree ()));
		}

		internal GameObject Clone (Dictionary<Object, Object> map, Transform parent)
		{
			var copy = new GameObject (parent == null ? name + "(Clone)" : name);
			copy.self = self;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.Where (c => !(c is Transform)))
				map[c] = copy.Attach (c.Copy ());
			foreach (Transform child in transform.children)
				child.gameObject.Clone (map, copy.transform);
			return copy;
		}

		internal void Destroy ()
		{
			if (destroyed)
				return;
			foreach (GameObject g in Tree ().ToList ())
				foreach (Component c in g.components.ToArray ())
					c.Destroy ();
			foreach (GameObject g in Tree ().ToList ())
				g.destroyed = true;
			transform.parent = null;
			Engine.roots.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }

		internal virtual Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}

		internal virtual void Destroy ()
		{
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; gameObject.Refresh (); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal bool awoken, live, started;

		internal override Component Copy ()
		{
			var c = (MonoBehaviour)base.Copy ();
			c.awoken = c.live = c.started = false;
			return c;
		}

		internal void Refresh (bool active)
		{
			if (destroyed)
				return;
			if (active && !awoken)
			{
				awoken = true;
				Send ("Awake");
			}
			bool want = enabled && gameObject.activeInHierarchy;
			if (want != live)
			{
				live = want;
				Send (want ? "OnEnable" : "OnDisable");
			}
		}

		internal override void Destroy ()
		{
			if (destroyed)
				return;
			if (live)
			{
				live = false;
				Send ("OnDisable");
			}
			if (awoken)
				Send ("OnDestroy");
			base.Destroy ();
		}

		internal bool Has (string method) { return Find (method) != null; }

		MethodInfo Find (string method)
		{
			var key = (GetType (), method);
			if (!methods.TryGetValue (key, out MethodInfo m))
			{
				for (Type t = GetType (); m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		internal void Send (string method)
		{
			Find (method)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add ((this, methodName, Engine.now + time));
		}

		public void CancelInvoke (string methodName)
		{
			Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Adds local offsets up the parent chain and ignores the parents' scale, unlike Unity,
		/// which applies parent scale and rotation. For example, a parent at (10,0,0) with scale 2
		/// and a local offset of (1,0,0) gives (11,0,0) here but (12,0,0) in Unity.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Keeps localPosition when the parent changes, so the world position follows the new
		/// parent. In Unity, assigning parent keeps the world position and changes localPosition
		/// instead.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				Engine.roots.Remove (gameObject);
				if (value == null && !gameObject.asset && !gameObject.destroyed)
					Engine.roots.Add (gameObject);
				gameObject.Refresh ();
			}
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

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3 (a.x * k, a.y * k, a.z * k); }

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0); } }

		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator - (Color x, Color y) { return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator * (Color x, float k) { return new Color (x.r * k, x.g * k, x.b * k, x.a * k); }
	}

	public struct Bounds { }

	public class Collider : Component { }

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class SpriteRenderer : Component
	{
		Sprite current;

		public Sprite sprite
		{
			get { return current; }
			set { current = value; Engine.Print (name + " sprite: " + (value == null ? "none" : value.name)); }
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;

		public void Play () { Engine.Print (name + " plays"); }

		/// <summary>
		/// Empty body: nothing stops or is printed here, whereas Unity's Stop halts the particle
		/// emission.
		/// </summary>
		public void Stop () { }
	}

	public static class Mathf
	{
		public static int Abs (int value) { return Math.Abs (value); }
	}

	public static class Random
	{
		public static int Range (int min, int max) { return Engine.random.Next (min, max); }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print (message?.ToString ()); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class Application
	{
		public static void Quit ()
		{
			Engine.Print ("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url) { Engine.Print ("Application.OpenURL " + url); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string name = Path.GetFileName (path);
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, name + ".*").FirstOrDefault () : null;
			if (file == null)
				return null;
			Object o;
			if (typeof (Component).IsAssignableFrom (typeof (T)))
				o = new GameObject (name, true).AddComponent (typeof (T));
			else
				o = (Object)Activator.CreateInstance (typeof (T));
			o.name = name;
			if (o is TextAsset text)
				text.text = File.ReadAllText (file);
			return (T)o;
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s).Replace ("%20", "+"); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and are cleared by Engine.Reset, unlike Unity, which
		/// writes them to persistent storage between runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return values.TryGetValue (key, out object v) ? (int)v : defaultValue; }

		public static void SetInt (string key, int value) { values[key] = value; }

		public static string GetString (string key, string defaultValue) { return values.TryGetValue (key, out object v) ? (string)v : defaultValue; }

		public static void SetString (string key, string value) { values[key] = value; }
	}

	/// <summary>
	/// The host's side of the engine: frames, invokes, input, scenes and the printed output.
	/// </summary>
	public static class Engine
	{
		public const float Frame = 0.02f;
		public static readonly List<string> log = new List<string> ();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene;
		public static bool quit;
		public static System.Random random = new System.Random ();
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static double now, fixedTime;
		static string pending;

		public static void Print (string line)
		{
			log.Add (line);
			Console.WriteLine (line);
		}

		public static void Reset ()
		{
			foreach (GameObject g in roots.ToArray ())
				g.Destroy ();
			invokes.Clear ();
			keys.Clear ();
			log.Clear ();
			PlayerPrefs.values.Clear ();
			DG.Tweening.DOTween.tweens.Clear ();
			MasterAudio.buses.Clear ();
			MasterAudio.PlaylistsMuted = false;
			Time.timeScale = 1;
			now = fixedTime = 0;
			scene = pending = null;
			quit = false;
		}

		public static GameObject Asset (string name) { return new GameObject (name, true); }

		internal static IEnumerable<GameObject> Objects () { return roots.ToArray ().SelectMany (g => g.Tree ()); }

		public static GameObject Find (string name)
		{
			return Objects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return Objects ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.live).ToList ();
		}

		/// <summary>Sends OnMouseUpAsButton to the first active object of that name.</summary>
		public static void Click (string name)
		{
			GameObject g = Find (name);
			if (g == null)
				Print ("nothing to click: " + name);
			else
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToArray ())
					b.Send ("OnMouseUpAsButton");
		}

		public static void Press (KeyCode key)
		{
			keys.Add (key);
			Step (Frame);
		}

		public static void Load (string name)
		{
			pending = name;
			Step (Frame);
		}

		internal static void RequestLoad (string name) { pending = name; }

		public static void Step (float seconds)
		{
			for (int n = (int)Math.Round (seconds / Frame); n > 0 && !quit; n--)
				Tick ();
		}

		static void Tick ()
		{
			Time.deltaTime = Frame * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Live ())
				if (b.live && !b.started)
				{
					b.started = true;
					b.Send ("Start");
				}
			for (; fixedTime + Time.fixedDeltaTime <= now + 1e-6; fixedTime += Time.fixedDeltaTime)
				foreach (MonoBehaviour b in Live ().Where (b => b.Has ("FixedUpdate")))
					if (b.live)
						b.Send ("FixedUpdate");
			foreach (MonoBehaviour b in Live ().Where (b => b.Has ("Update")))
				if (b.live)
					b.Send ("Update");
			while (true)
			{
				var due = invokes.Where (i => i.at <= now + 1e-6).OrderBy (i => i.at).FirstOrDefault ();
				if (due.target is null)
					break;
				invokes.Remove (due);
				if (!due.target.destroyed)
					due.target.Send (due.method);
			}
			DG.Tweening.DOTween.Step (Time.deltaTime);
			keys.Clear ();
			if (pending != null)
			{
				string name = pending;
				pending = null;
				foreach (GameObject g in roots.Where (g => !g.kept).ToArray ())
					g.Destroy ();
				scene = name;
				Print ("scene " + name);
				if (scenes.TryGetValue (name, out Action build))
					build ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class InputField : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Engine.RequestLoad (sceneName); }
	}
}
