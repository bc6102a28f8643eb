// Stand-in for the UnityEngine API that the game's scripts, MainLogic and the console host call.
// It keeps a scene of objects in static state and does no rendering, sound, physics or device work:
// a renderer is a flag and a blank material, a sound is dropped, a rotation is three Euler angles
// (no quaternion maths) and a position is the parent's position plus the local one (no rotation or
// scale of the parent). The frame step that calls Start, Update and the mouse messages is the host's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum RuntimePlatform { IPhonePlayer, Android }
	public enum Space { World, Self }

	public class Object {
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		public static implicit operator bool(Object o) { return (object)o != null; }

		// A copy of a GameObject's name, position and scale.
		public static Object Instantiate(Object original) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.transform.position = from.transform.position;
			copy.transform.localScale = from.transform.localScale;
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type) {
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();
		}
	}

	public class GameObject : Object {
		// Every object of the running scene, in the order it was made (the order of the frame step).
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			AddComponent<Renderer>();
			scene.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		// An active object by name, or by a path of names such as "HUD_left/hud_coin".
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			foreach (GameObject g in scene) {
				if (g.name != path[0] || !g.activeInHierarchy) continue;
				Transform t = path.Length == 1 ? g.transform : g.transform.Find(string.Join("/", path.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// Calls the method of that name on each component that has one, with the message if it takes one.
		public void SendMessage(string methodName, string value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (m == null) continue;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		Transform _parent;
		public List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; }

		public Transform parent {
			get { return _parent; }
			set { if (_parent != null) _parent.children.Remove(this); _parent = value; if (value != null) value.children.Add(this); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Rotate(float x, float y, float z) {
			Vector3 e = eulerAngles;
			eulerAngles = new Vector3(e.x + x, e.y + y, e.z + z);
		}

		// The parent's rotation is not kept, so Self moves like World.
		public void Translate(float x, float y, float z, Space relativeTo) { position += new Vector3(x, y, z); }
		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
	}

	// Missing art: every renderer draws a blank material.
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[4];
		public Color[] colors = new Color[4];
	}

	// A blank four-vertex placeholder mesh.
	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object {
	}

	// Plays nothing; the volume is kept.
	public class AudioSource : Component {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	// Kept as Euler angles in 0..360.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}
		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set { generator = new System.Random(value); } }
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Time {
		public static float deltaTime = 1f / 60;
	}

	// Set by the host from the player's typed taps, swipes and tilts.
	public static class Input {
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;
		public static bool quitRequested;
		public static void Quit() { Console.WriteLine("application: quit"); quitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	}

	// Missing art: every resource loads as a blank object outside the scene.
	public static class Resources {
		public static Object Load(string path) {
			GameObject asset = new GameObject(path);
			GameObject.scene.Remove(asset);
			return asset;
		}
	}

	// Kept in the file that PLAYERPREFS_FILE names (playerprefs.txt in the working folder by default),
	// one "key=value" a line, read again whenever that name changes.
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string loadedFrom;

		static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, int> prefs() {
			if (values == null || loadedFrom != file) {
				loadedFrom = file;
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue) { int v; return prefs().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs()[key] = value; }
		public static void Save() { File.WriteAllLines(file, prefs().Select(p => p.Key + "=" + p.Value)); }
	}

	// The Android activity: a call is printed and does nothing else; no purchase is ever answered.
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { Console.WriteLine("activity: " + methodName); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(fieldName); }
	}
}
