// Stand-in for the Unity 4 engine player (UnityEngine): the host surface that the example and the
// tests drive (build list, scene loads, frames, input, what was drawn). Not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public class Item
		{
			public string Kind, Text;
			public Rect rect;
			public override string ToString() { return Kind + " \"" + Text + "\""; }
		}

		internal class Timer { public MonoBehaviour owner; public string method; public float at; }

		public static float Step = 1f / 30f;
		public static int ScreenWidth = 960, ScreenHeight = 640;
		public static List<Action> BuildList = new List<Action>();
		public static int LoadedLevel = -1;
		public static bool QuitRequested;
		public static Vector3 Acceleration;
		public static Quaternion GyroAttitude = Quaternion.identity;
		public static List<Item> Drawn = new List<Item>();
		// Called at the start of every frame, e.g. to deliver plug-in replies as the engine does.
		public static List<Action> EachFrame = new List<Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		internal static bool building;
		internal static int pendingLevel = -1;
		internal static float time, deltaTime, timeScale = 1f;
		internal static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
		internal static List<KeyCode> keys = new List<KeyCode>(), nextKeys = new List<KeyCode>();
		internal static Vector2? click, nextClick;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => o.inScene).ToList(); }

		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		public static GameObject Find(string name) { return SceneObjects().FirstOrDefault(o => o.name == name); }

		public static void AddLayer(string name) { if (!layers.Contains(name)) layers.Add(name); }

		// A fresh player: no objects (kept or prefab), timers, input or pending load; time from 0.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) Kill(go);
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); Drawn.Clear();
			nextTouches.Clear(); touches.Clear(); nextKeys.Clear(); keys.Clear(); click = nextClick = null;
			time = deltaTime = 0; timeScale = 1; pendingLevel = LoadedLevel = -1; QuitRequested = false;
		}

		public static void LoadScene(int index)
		{
			LoadedLevel = index;
			LoadScene(BuildList[index]);
		}

		public static void LoadScene(Action builder)
		{
			foreach (GameObject go in SceneObjects())
				if (!go.transform.root.gameObject.persistent) Kill(go);
			objects.RemoveAll(o => o.destroyed);
			coroutines.RemoveAll(c => !c.owner);
			invokes.RemoveAll(t => !t.owner);
			var before = new HashSet<GameObject>(objects);
			building = true;
			try { builder(); }
			finally { building = false; }
			var made = objects.Where(o => !before.Contains(o) && o.inScene && o.transform.parent == null).ToList();
			foreach (GameObject go in made) Awaken(go);
		}

		// Awake then OnEnable for every active behaviour under go, after all of them exist.
		internal static void Awaken(GameObject go)
		{
			if (!go.inScene) return;
			var all = new List<GameObject>();
			go.Collect(all);
			var list = all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in list) if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			foreach (MonoBehaviour b in list) if (b.enabledSelf && !b.destroyed) Call(b, "OnEnable", null);
		}

		internal static void AwakeComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				b.awoken = true;
				Call(b, "Awake", null);
				Call(b, "OnEnable", null);
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			var all = new List<GameObject>();
			go.Collect(all);
			foreach (GameObject g in all)
			{
				bool chain = true;
				for (Transform t = g.transform; t != go.transform; t = t.parent) chain &= t.gameObject.activeSelf;
				Notify(g, was && chain);
			}
		}

		internal static void Notify(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (!g.inScene || building || now == was) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (now && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
				if (b.enabledSelf) Call(b, now ? "OnEnable" : "OnDisable", null);
			}
		}

		/// <summary>
		/// Destroyed objects and components get OnDisable but never OnDestroy, which Unity sends.
		/// </summary>
		internal static void Kill(GameObject go)
		{
			var all = new List<GameObject>();
			go.Collect(all);
			foreach (GameObject g in all)
			{
				if (g.destroyed) continue;
				if (g.activeInHierarchy && g.inScene)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) if (b.enabledSelf) Call(b, "OnDisable", null);
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.SetParentLocal(null);
		}

		// Calls a method by name (private and inherited included); one parameter gets the value.
		internal static object Call(Component target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException ex)
			{
				Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + ex.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			return methods[key] = found;
		}

		static List<MonoBehaviour> Live()
		{
			return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.enabledSelf && !b.destroyed).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (!b.destroyed && b.gameObject.activeInHierarchy && b.enabledSelf) Call(b, message, null);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		static void Frame()
		{
			// Each frame advances by the fixed Step times timeScale, not by measured real time as
			// in Unity.
			deltaTime = Step * timeScale;
			time += deltaTime;
			touches = nextTouches; nextTouches = new List<Touch>();
			keys = nextKeys; nextKeys = new List<KeyCode>();
			click = nextClick; nextClick = null;
			foreach (Touch t in touches) if (t.phase == TouchPhase.Began) nextTouches.Add(new Touch { phase = TouchPhase.Ended, position = t.position });
			foreach (Action a in EachFrame) a();

			for (List<MonoBehaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0; )
				foreach (MonoBehaviour b in fresh)
					if (!b.destroyed) { b.started = true; Call(b, "Start", null); }
			// No FixedUpdate is ever sent, and physics runs after Update, coroutines and invokes,
			// where Unity steps physics before Update.
			Each("Update");
			foreach (Coroutine co in coroutines.ToList()) co.Tick();
			coroutines.RemoveAll(c => c.done);
			foreach (Timer t in invokes.Where(t => t.at <= time).ToList())
			{
				invokes.Remove(t);
				if (t.owner) Call(t.owner, t.method, null);
			}
			Physics.Simulate(deltaTime);
			Each("LateUpdate");
			Drawn = new List<Item>();
			// OnGUI runs once per frame; Unity calls it again for each GUI event, layout and
			// repaint.
			Each("OnGUI");
			foreach (var d in destroyQueue.Where(d => d.Key <= time).ToList())
			{
				destroyQueue.Remove(d);
				if (d.Value is GameObject go) Kill(go);
				else if (d.Value is Component c && c)
				{
					if (c is MonoBehaviour mb && mb.enabledSelf && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
					c.destroyed = true;
				}
			}
			objects.RemoveAll(o => o.destroyed);
			// Prefs are written at the end of every frame that changed them; Unity writes them on
			// Save or on quit.
			PlayerPrefs.Save();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				if (level < BuildList.Count) LoadScene(level);
				else Debug.Log("Level " + level + " couldn't be loaded because it has not been added to the build settings.");
			}
		}

		public static void TapAt(Vector2 screenPoint)
		{
			nextTouches.Add(new Touch { phase = TouchPhase.Began, position = screenPoint });
		}

		// A tap on the object's screen point; false (nothing tapped) when that point is off the screen or behind the camera.
		public static bool Tap(GameObject go)
		{
			Vector3 p;
			var gui = go.GetComponent<GUITexture>();
			if (gui != null)
			{
				Rect r = gui.ScreenRect();
				p = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 1);
			}
			else
			{
				Camera cam = SceneObjects().Where(o => o.activeInHierarchy && o.GetComponent("OnTouchDown") != null)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled)
					?? SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
				if (cam == null) return false;
				p = cam.WorldToScreenPoint(go.transform.position);
			}
			if (p.z <= 0 || p.x < 0 || p.x > ScreenWidth || p.y < 0 || p.y > ScreenHeight) return false;
			TapAt(new Vector2(p.x, p.y));
			return true;
		}

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		public static void ClickAt(float x, float y) { nextClick = new Vector2(x, y); }

		public static bool ClickButton(string text)
		{
			Item b = Drawn.FirstOrDefault(d => d.Kind == "Button" && d.Text == text);
			if (b == null) return false;
			ClickAt(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
			return true;
		}

		public static List<string> Texts()
		{
			return SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TextMesh>())
				.Where(t => t != null && t.text != null).Select(t => t.text).ToList();
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;

		internal void Step()
		{
			try
			{
				if (routine.MoveNext()) wait = routine.Current;
				else done = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception in coroutine of " + owner.GetType().Name + ": " + ex);
				done = true;
			}
		}

		internal void Tick()
		{
			if (done) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (wait is WaitForSeconds w && Time.time < w.until) return;
			// Waiting on a WWW blocks the whole frame until the request ends, where Unity resumes
			// the coroutine on a later frame.
			if (wait is WWW www) www.Wait();
			if (wait is Coroutine c && !c.done) return;
			Step();
		}
	}

	public sealed class WaitForSeconds
	{
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}
}
