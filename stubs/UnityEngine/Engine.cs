// Stand-in for Unity 4's UnityEngine: the frame loop and host hooks (Engine), Time, Input, Application, Screen, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Engine {
		public static Action<int> sceneBuilder;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static bool building;
		internal static List<(Object o, float t)> doomed = new List<(Object, float)>();
		internal static int next = -1;
		internal static string shot;
		static float acc;
		static Dictionary<(Type, string), MethodInfo> calls = new Dictionary<(Type, string), MethodInfo>();

		// a message, public or private, as Unity sends it; an exception is printed and play goes on
		internal static void Call(Component b, string m, object arg = null) {
			var t = b.GetType();
			if (!calls.TryGetValue((t, m), out var mi)) {
				for (var k = t; mi == null && k != typeof(MonoBehaviour); k = k.BaseType)
					mi = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == m && x.GetParameters().Length <= 1);
				calls[(t, m)] = mi;
			}
			if (mi == null) return;
			try {
				mi.Invoke(b, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) {
				Console.Error.WriteLine(t.Name + "." + m + ": " + e);
			}
		}

		internal static void Wake(Component c) {
			if (building || c.awoken || c.dead || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			c.Awoken();
		}

		internal static void WakeTree(GameObject g) {
			if (building || !g.activeInHierarchy) return;
			foreach (var c in g.comps.ToArray()) Wake(c);
			foreach (var k in g.transform.kids.ToArray()) WakeTree(k.gameObject);
		}

		internal static void Kill(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.dead = true;
				objects.Remove(g);
				g.transform.p?.kids.Remove(g.transform);
			} else {
				if (o is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
				o.dead = true;
				if (o is Component c) c.go.comps.Remove(c);
			}
		}

		public static void LoadScene(int n) {
			foreach (var g in objects.ToArray())
				if (g.transform.p is null) Kill(g);
			objects.Clear();
			doomed.Clear();
			next = -1;
			shot = null;
			Physics.Clear();
			Application.loadedLevel = n;
			building = true;
			sceneBuilder?.Invoke(n);
			building = false;
			foreach (var g in objects.ToArray())
				foreach (var c in g.comps.ToArray()) Wake(c);
		}

		static bool Live(Component c) => !c.dead && c.awoken && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;

		public static void Frame() {
			Input.Edges();
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			var all = objects.SelectMany(g => g.comps).ToArray();
			foreach (var c in all) Start(c);
			for (acc += Time.deltaTime; acc >= Time.fixedDeltaTime; acc -= Time.fixedDeltaTime) Physics.Step(Time.fixedDeltaTime);
			foreach (var c in all)
				if (c is MonoBehaviour && Start(c)) Call(c, "Update");
			foreach (var c in all)
				if (c is Animator a && Live(a)) a.Tick();
			foreach (var c in all)
				if (c is MonoBehaviour b && b.started && Live(b)) Call(b, "LateUpdate");
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].t <= Time.time) {
					var o = doomed[i].o;
					doomed.RemoveAt(i--);
					Kill(o);
				}
			if (shot != null) File.WriteAllText(shot, Screen());
			shot = null;
			if (next >= 0) LoadScene(next);
		}

		// Start before the first Update; true while the behaviour runs
		static bool Start(Component c) {
			if (!(c is MonoBehaviour b) || !Live(b)) return false;
			if (!b.started) {
				b.started = true;
				Call(b, "Start");
			}
			return Live(b);
		}

		public static string Screen() {
			var s = new StringBuilder();
			foreach (var g in objects)
				if (g.activeInHierarchy)
					foreach (var c in g.comps)
						if (c is GUIText t && t.enabled) s.Append(g.name + ": " + t.text + "\n");
						else if (c is GUITexture x && x.enabled) {
							var r = x.Rect();
							s.Append("[" + g.name + " " + (int)Math.Round(r.width) + "x" + (int)Math.Round(r.height) + "]\n");
						}
			return s.ToString();
		}
	}

	public static class Time {
		/// <summary>
		/// Engine.Frame sets deltaTime to timeScale/60 every frame, a fixed step, whereas Unity
		/// measures the real frame time.
		/// </summary>
		public static float timeScale = 1, deltaTime, fixedDeltaTime = 0.02f, time;
	}

	public enum KeyCode { Escape, U }
	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static bool mouseHeld;
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		static bool was, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
		// the key is down and up during the next frame only
		public static void PressKey(KeyCode k) => queued.Add(k);
		internal static void Edges() {
			down = mouseHeld && !was;
			up = !mouseHeld && was;
			was = mouseHeld;
			keys = queued;
			queued = new HashSet<KeyCode>();
		}
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
		public static bool GetKeyUp(KeyCode k) => keys.Contains(k);
		public static bool GetMouseButtonDown(int b) => b == 0 && down;
		public static bool GetMouseButtonUp(int b) => b == 0 && up;
		public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
		/// <summary>
		/// Always zero, and GetTouch gives an empty touch, unlike Unity, which reports the device's
		/// touches.
		/// </summary>
		public static int touchCount => 0;
		public static Touch GetTouch(int i) => default;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;
		/// <summary>
		/// Always WindowsPlayer, unlike Unity, which reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static void LoadLevel(int n) => Engine.next = n;
		public static void Quit() {
			Engine.quit = true;
			Console.WriteLine("Application.Quit");
		}
		/// <summary>
		/// Only prints the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		// writes the screen's text at the end of the frame
		public static void CaptureScreenshot(string file) => Engine.shot = file;
	}

	/// <summary>
	/// Always 800 by 480 here, while Unity gives the real screen size.
	/// </summary>
	public static class Screen {
		public static int width => 800;
		public static int height => 480;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// kept in the file named by PLAYERPREFS, else playerprefs.txt; lines key=value
	public static class PlayerPrefs {
		static Dictionary<string, string> d;
		static string path;
		static Dictionary<string, string> D {
			get {
				var p = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
				if (p != path) {
					path = p;
					d = new Dictionary<string, string>();
					if (File.Exists(p))
						foreach (var l in File.ReadAllLines(p)) {
							int i = l.IndexOf('=');
							if (i > 0) d[l.Substring(0, i)] = l.Substring(i + 1);
						}
				}
				return d;
			}
		}
		static CultureInfo C => CultureInfo.InvariantCulture;
		public static int GetInt(string key, int v = 0) => D.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, C, out var r) ? r : v;
		public static float GetFloat(string key, float v = 0) => D.TryGetValue(key, out var s) && float.TryParse(s, NumberStyles.Float, C, out var r) ? r : v;
		public static void SetInt(string key, int v) => D[key] = v.ToString(C);
		public static void SetFloat(string key, float v) => D[key] = v.ToString(C);
		/// <summary>
		/// Only this writes the file, whereas Unity also writes preferences on quitting.
		/// </summary>
		public static void Save() {
			var m = D;
			File.WriteAllLines(path, m.Select(p => p.Key + "=" + p.Value));
		}
	}
}
