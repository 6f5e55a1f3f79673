// Stand-in for the Unity engine: the members that src/ calls, and Engine, Input.Press and GameObject.Find
// for a caller that plays the engine's part. No physics, rendering or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	internal bool dead;
	internal static List<Object> doomed = new List<Object>();
	public virtual string name { get; set; }
	public static implicit operator bool(Object o) => o != null && !o.dead;
	public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
	public static Object Instantiate(Object original) {
		// Only component types are copied, each with fresh field values and its own Awake, whereas
		// Unity also copies the original's serialized field values.
		GameObject o = (GameObject)original, g = new GameObject(o.name + "(Clone)");
		g.SetActive(o.activeSelf);
		g.transform.localPosition = o.transform.localPosition;
		g.transform.localScale = o.transform.localScale;
		foreach (Component c in o.comps.Skip(1)) g.AddComponent(c.GetType());
		foreach (Transform k in o.transform.kids.ToList()) {
			GameObject kc = (GameObject)Instantiate(k.gameObject);
			kc.name = k.name;
			kc.transform.parent = g.transform;
		}
		return g;
	}
	// Takes effect at the end of the frame, as in the engine.
	public static void Destroy(Object o) => doomed.Add(o);
	internal static void Kill(Object o) {
		o.dead = true;
		if (!(o is GameObject g)) return;
		GameObject.all.Remove(g);
		foreach (Component c in g.comps) c.dead = true;
		foreach (Transform k in g.transform.kids.ToList()) Kill(k.gameObject);
		g.transform.parent = null;
	}
	public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
	public static T FindObjectOfType<T>() where T : Component =>
		GameObject.all.Where(g => g.On).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
}

public class GameObject : Object {
	internal static List<GameObject> all = new List<GameObject>();
	internal List<Component> comps = new List<Component>();
	internal bool keep;
	public Transform transform;
	public bool activeSelf { get; private set; } = true;
	internal bool On => !dead && activeSelf && (transform.parent == null || transform.parent.gameObject.On);
	public GameObject(string name = "GameObject") {
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
	}
	public static GameObject Find(string name) => all.FirstOrDefault(g => g.On && g.name == name);
	public void SetActive(bool value) => activeSelf = value;
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		comps.Add(c);
		// Awake runs here even on an inactive object, whereas Unity waits until the object becomes
		// active.
		Engine.Call(c, "Awake", null);
		return c;
	}
	public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T>() where T : Component =>
		GetComponent<T>() ?? transform.kids.Select(k => k.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c);
	public void SendMessage(string method, SendMessageOptions options) => Send(method, null, options == 0);
	public void SendMessage(string method, object value = null) => Send(method, value, true);
	void Send(string method, object value, bool require) {
		bool received = false;
		foreach (Component c in comps.ToList()) received |= Engine.Call(c, method, value);
		// Every component is tried, active or not, and a missing receiver throws here, whereas
		// Unity skips inactive objects and only logs an error.
		if (!received && require) throw new MissingMethodException(method + " has no receiver");
	}
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component {
	internal List<Transform> kids = new List<Transform>();
	Transform parentTransform;
	public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
	public Transform parent {
		get => parentTransform;
		// Reparenting keeps localPosition, so the world position moves, whereas Unity's parent
		// setter keeps the world position. Position here also ignores rotation and scale.
		set {
			parentTransform?.kids.Remove(this);
			(parentTransform = value)?.kids.Add(this);
		}
	}
	Vector3 Origin => parent ? parent.position : Vector3.zero;
	public Vector3 position { get => Origin + localPosition; set => localPosition = value + Origin * -1; }
	public void Translate(Vector3 translation) => localPosition = localPosition + translation;
}

public class MonoBehaviour : Component {
	internal bool started;
	public Coroutine StartCoroutine(IEnumerator routine) {
		Coroutine c = new Coroutine { routine = routine, owner = this };
		Engine.running.Add(c);
		c.Step();
		return c;
	}
}

public class Coroutine {
	internal IEnumerator routine;
	internal MonoBehaviour owner;
	internal bool done;
	object waitFor;
	internal void Step() {
		if (waitFor is WaitForSeconds w && Time.time < w.until || waitFor is Coroutine c && !c.done) return;
		if (routine.MoveNext()) waitFor = routine.Current;
		else done = true;
	}
}

public class WaitForSeconds {
	internal float until;
	public WaitForSeconds(float seconds) => until = Time.time + seconds;
}

public static class Engine {
	internal static List<Coroutine> running = new List<Coroutine>();
	public static void Frame(float deltaTime) {
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		List<Coroutine> waiting = running.ToList();
		foreach (GameObject g in GameObject.all.ToList().Where(g => g.On)) {
			foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToList()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
				Call(b, "Update", null);
			}
		}
		foreach (Coroutine c in waiting) if (c.owner) c.Step();
		running.RemoveAll(c => c.done || !c.owner);
		Input.pressed = false;
		Object.doomed.ForEach(Object.Kill);
		Object.doomed.Clear();
	}
	public static void Reset() {
		GameObject.all.Clear();
		running.Clear();
		Object.doomed.Clear();
		PlayerPrefs.prefs.Clear();
		Time.time = 0;
		Application.loadedLevelName = "";
	}
	internal static bool Call(Component c, string method, object value) {
		MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		return m != null;
	}
}

public static class Application {
	public static string loadedLevelName = "";
	public static void LoadLevel(string name) {
		// Only removes objects; unlike Unity, nothing from the named level is created.
		GameObject.all.Where(g => !g.keep && g.transform.parent == null).ToList().ForEach(Object.Kill);
		loadedLevelName = name;
	}
	// No phone store or browser here: the URL is printed.
	public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
}

// Stand-in for the game-services sign-in and leaderboard.
public static class Social {
	public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard shown");
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live in memory and end with the process, unlike Unity, which saves them.
	/// </summary>
	internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
	public static void SetString(string key, string value) => prefs[key] = value;
	public static string GetString(string key) => (string)prefs.GetValueOrDefault(key, "");
	public static void SetInt(string key, int value) => prefs[key] = value;
	public static int GetInt(string key) => (int)prefs.GetValueOrDefault(key, 0);
}

public static class Resources {
	public static Object Load(string path) {
		// Returns an empty object named after the path, without the prefab's components or
		// children.
		if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
		GameObject prefab = new GameObject(path);
		GameObject.all.Remove(prefab);
		return prefab;
	}
}

public static class Screen { public static int width = 800, height = 480; }
public static class Time { public static float time, deltaTime; }

public static class Input {
	public static Vector3 mousePosition;
	internal static bool pressed;
	/// <summary>
	/// The button argument is ignored, so any button reads as pressed.
	/// </summary>
	public static bool GetMouseButtonDown(int button) => pressed;
	public static void Press(Vector3 at) {
		mousePosition = at;
		pressed = true;
	}
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Mathf { public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public record struct Rect(float x, float y, float width, float height) {
	public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public record struct Vector2(float x, float y) { public static Vector2 zero; }

public record struct Vector3(float x, float y, float z) {
	public static Vector3 zero, forward = new Vector3(0, 0, 1);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public class Camera : Component { public static Camera main => FindObjectOfType<Camera>(); }
public class Collider : Component {}
public class RectTransform : Component { public Vector2 sizeDelta; }

public class GUITexture : Component {
	public Texture texture;
	public Rect pixelInset;
	public Rect GetScreenRect() {
		Vector3 p = transform.position;
		return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}
}

public class Texture : Object { public int width, height; }
public class Texture2D : Texture {}

public class Sprite : Object {
	public Texture2D texture;
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
}

public class HideInInspector : Attribute {}

// The web is a folder: a URL's host/path is read under WWW_ROOT, by default the www folder beside the program.
public class WWW {
	public string text, error;
	public Texture2D texture;
	public WWW(string url) {
		string root = Environment.GetEnvironmentVariable("WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
		string file = Path.Combine(root, url.Substring(url.IndexOf("//") + 2));
		if (!File.Exists(file)) {
			error = "404 Not Found";
			return;
		}
		text = File.ReadAllText(file);
		texture = new Texture2D();
	}
}
