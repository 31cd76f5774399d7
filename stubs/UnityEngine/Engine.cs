// Stand-in for the Unity 4 engine (UnityEngine): application, time, screen, input, physics,
// player prefs, GUI records and web requests, driven by the Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;
		static string dataPath;

		public static string persistentDataPath
		{
			// Read-only and per platform in Unity; here it comes from GAME_DATA_DIR or a data
			// folder under the working directory, and setting it makes PlayerPrefs reread their
			// file.
			get { return dataPath ?? (dataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "data")); }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		/// <summary>
		/// Unlike Unity, the process keeps running: this saves the prefs and sets a flag that stops
		/// Host.RunFrames.
		/// </summary>
		public static void Quit() { PlayerPrefs.Save(); Host.QuitRequested = true; }
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return Host.deltaTime; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		public static bool lockCursor, showCursor = true;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				return id != "" ? id : Environment.MachineName;
			}
		}
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude { get { return Host.GyroAttitude; } }
	}

	public static class Input
	{
		static readonly Gyroscope gyroscope = new Gyroscope();
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		public static Vector3 acceleration { get { return Host.Acceleration; } }
		public static Gyroscope gyro { get { return gyroscope; } }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return Host.layers.IndexOf(layerName); }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }
		/// <summary>
		/// The pairs are kept, but no check in this stub reads them, so unlike Unity they change no
		/// contact.
		/// </summary>
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); }
			else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); }
		}

		static List<Collider> Colliders()
		{
			return Host.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
		}

		/// <summary>
		/// There is no layer mask or maximum distance here, and the hit holds only its collider,
		/// where Unity also gives point, normal and distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				float d = c.Hit(ray);
				if (d >= 0 && d < best) { best = d; hitInfo.hitCollider = c; }
			}
			return hitInfo.hitCollider != null;
		}

		/// <summary>
		/// A collider counts when its transform's position lies within the radius; Unity tests the
		/// collider's shape instead.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}

		// Bodies move by their velocity (with gravity), stop on the terrain and touch triggers.
		internal static void Simulate(float dt)
		{
			var terrain = (Terrain)Object.FindObjectOfType(typeof(Terrain));
			List<Collider> colliders = Colliders();
			foreach (GameObject go in Host.SceneObjects().Where(o => o.activeInHierarchy))
			{
				Rigidbody body = go.rigidbody;
				if (body == null || body.isKinematic) continue;
				// Gravity is fixed at 9.81 down, only the terrain stops a body, and
				// OnCollisionEnter gets null where Unity passes a Collision.
				if (body.useGravity && !body.onGround) body.velocity = body.velocity + new Vector3(0, -9.81f, 0) * dt;
				Transform t = go.transform;
				t.position = t.position + body.velocity * dt;
				if (terrain != null)
				{
					float ground = terrain.GetPosition().y + terrain.SampleHeight(t.position);
					if (t.position.y <= ground)
					{
						t.position = new Vector3(t.position.x, ground, t.position.z);
						body.velocity = Vector3.zero;
						if (!body.onGround) { body.onGround = true; go.SendMessage("OnCollisionEnter", null); }
					}
					else body.onGround = false;
				}
				Collider mine = go.GetComponent<Collider>();
				if (mine == null || !go) continue;
				foreach (Collider other in colliders)
				{
					// Only OnTriggerEnter is sent here; Unity would also send OnTriggerStay and
					// OnTriggerExit.
					if (!other.isTrigger || other.gameObject == go || ignored.Contains((mine, other)) || !other) continue;
					bool now = mine.Overlaps(other);
					if (now && touching.Add((mine, other)))
					{
						go.SendMessage("OnTriggerEnter", other);
						other.gameObject.SendMessage("OnTriggerEnter", mine);
					}
					else if (!now) touching.Remove((mine, other));
				}
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;

		static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!System.IO.File.Exists(File)) return values;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[p[1]] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[p[1]] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[p[1]] = v;
			}
			return values;
		}

		internal static void Save()
		{
			if (!dirty) return;
			dirty = false;
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllLines(File, Values().Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		static void Set(string key, object value) { Values()[key] = value; dirty = true; }
		static T Get<T>(string key, T fallback) { return Values().TryGetValue(key, out object v) && v is T t ? t : fallback; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class GUIStyle
	{
		public string name;
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUISkin : Object
	{
		/// <summary>
		/// Every name gives a new style here; Unity returns null for a name the skin lacks.
		/// </summary>
		public GUIStyle FindStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		static bool Record(string kind, Rect rect, string text)
		{
			Host.Drawn.Add(new Host.Item { Kind = kind, rect = rect, Text = text });
			// One click presses one button, as in the engine: the first button under it takes it.
			if (kind != "Button" || !Host.click.HasValue || !rect.Contains(Host.click.Value)) return false;
			Host.click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Record("Button", position, text); }
		/// <summary>
		/// The style is ignored and nothing is drawn; each call only adds an item to Host.Drawn.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Record("Button", position, text); }
		public static bool Button(Rect position, Texture image) { return Record("Button", position, image ? image.name : ""); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image ? image.name : ""); }
		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A real HTTP request; with GAME_WEB_BASE set, the URL's scheme and host are replaced by it.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public static string WebBase = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
		readonly Task task;
		string body = "", failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			if (!string.IsNullOrEmpty(WebBase)) url = WebBase.TrimEnd('/') + new Uri(url).PathAndQuery;
			task = Send(url, form);
		}

		async Task Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				body = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { failure = ex.Message; }
		}

		internal void Wait() { task.Wait(); }
		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone ? body : ""; } }
		public string error { get { return isDone ? failure : null; } }
	}
}
