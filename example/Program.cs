// The game's start without the engine player: registers the build list, loads the main menu and
// plays it by commands typed on standard input, printing what the screen shows. Type "help".
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Turns typed commands into Host calls and frame runs; sceneName is the only state kept
	/// between commands, and only Load and Run change it.
	/// </summary>
	public static class Program
	{
		const string Help =
			"commands:\n" +
			"  run N            run N frames (30 a second)\n" +
			"  tap NAME         tap an object by name (menu buttons, RightFire, MortarButton, ZoomButton)\n" +
			"  click TEXT       click an OnGUI button by its text or texture name\n" +
			"  key NAME         press a key (Escape)\n" +
			"  joy X Y          set the joystick (-1..1; it stays until set again)\n" +
			"  load N|hud|bridge  load build entry N (0 menu, 1 mine, 2 valley, 3 china, 4 harbour,\n" +
			"                   5 shark) or an older OnGUI screen (LevelMenueHud, LevelPreviewBridge)\n" +
			"  show [all]       what the screen shows (all: every active TextMesh)\n" +
			"  quit\n" +
			"tap, click and key run 2 frames after the input.";

		static string sceneName = "menu";

		/// <summary>
		/// Returns 2 for an unknown argument, else 0. "--waves 5" sets Scenes.WaveCount before
		/// Register, so every level built later gets five waves; a trailing "--waves" with no
		/// number fails the i + 1 test and prints the usage.
		/// </summary>
		public static int Main(string[] args)
		{
			bool amazon = false;
			for(int i = 0; i < args.Length; i++){
				if(args[i] == "--amazon"){
					amazon = true;
				} else if(args[i] == "--waves" && i + 1 < args.Length){
					// ++i consumes the number so the loop does not read it as an argument.
					Scenes.WaveCount = int.Parse(args[++i]);
				} else {
					Console.WriteLine("usage: Example [--amazon] [--waves N]");
					return 2;
				}
			}
			// Register runs before the first LoadScene, so Scenes.Amazon is already set when the
			// menu builder copies it into the controller through Stores.
			Scenes.Register(amazon);
			Host.LoadScene(0);
			Host.RunFrames(1);
			Console.WriteLine("Cannon defense example" + (amazon ? " (Amazon build)" : "") + ". Type help.");
			string line;
			// QuitRequested is tested before each read, so a quit raised by a frame ends the loop
			// without waiting for more input.
			while(!Host.QuitRequested && (line = Console.ReadLine()) != null){
				line = line.Trim();
				if(line.Length == 0 || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				// Any exception a command throws, such as from a missing or non-numeric number, is
				// printed and the loop reads the next line.
				try {
					if(!Command(line))
						break;
				} catch(Exception e){
					Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
				}
			}
			if(Host.QuitRequested)
				Console.WriteLine("application quit");
			return 0;
		}

		/// <summary>
		/// Returns false only for quit. rest is everything after the verb, so names with spaces
		/// stay whole, while run and joy read their numbers from w: "click Buy coins" gives w
		/// {click, Buy, coins} and rest "Buy coins".
		/// </summary>
		static bool Command(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(w[0].Length).Trim();
			switch(w[0]){
			case "run":
				Run(int.Parse(w[1]));
				break;
			case "tap":
				GameObject go = Host.Find(rest);
				if(go == null){
					Console.WriteLine("no object '" + rest + "'");
					break;
				}
				if(!Host.Tap(go)){
					Console.WriteLine("'" + rest + "' is not on the screen");
					break;
				}
				// Run rather than Host.RunFrames, so a level change caused by the tap updates
				// sceneName.
				Run(2);
				break;
			case "click":
				if(!Host.ClickButton(rest)){
					Console.WriteLine("no button '" + rest + "' in the last frame");
					break;
				}
				Run(2);
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Run(2);
				break;
			case "joy":
				// LeftJoystick exists only in level scenes. The position is written without
				// running frames, and is parsed with the invariant culture so "0.5" reads the same
				// in every locale.
				GameObject stick = Host.Find("LeftJoystick");
				if(stick == null){
					Console.WriteLine("no joystick in this scene");
					break;
				}
				(stick.GetComponent(typeof(Joystick)) as Joystick).position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "load":
				Load(rest);
				break;
			case "show":
				Show(rest == "all");
				break;
			case "help":
				Console.WriteLine(Help);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command; type help");
				break;
			}
			return true;
		}

		/// <summary>
		/// A frame may load another scene, so LoadedLevel is compared before and after. An older
		/// OnGUI screen counts as left once its root object, named as sceneName, is gone, whatever
		/// LoadedLevel says; either way the label becomes the build name of the loaded level.
		/// </summary>
		static void Run(int frames)
		{
			int before = Host.LoadedLevel;
			Host.RunFrames(frames);
			bool olderGone = (sceneName == "LevelMenueHud" || sceneName == "LevelPreviewBridge") && Host.Find(sceneName) == null;
			if(Host.LoadedLevel != before || olderGone)
				sceneName = BuildName(Host.LoadedLevel);
		}

		static string BuildName(int n)
		{
			string[] names = { "menu", "mine", "valley", "china", "harbour", "shark" };
			return n >= 0 && n < names.Length ? names[n] : n.ToString();
		}

		/// <summary>
		/// For a number the label comes from Host.LoadedLevel after the load, not from the typed
		/// text, and it is set before Run(1) so Run's own check starts from it.
		/// </summary>
		static void Load(string what)
		{
			if(what == "hud"){
				Host.LoadScene(Scenes.LevelMenueHudScene);
				sceneName = "LevelMenueHud";
			} else if(what == "bridge"){
				Host.LoadScene(Scenes.LevelPreviewBridgeScene);
				sceneName = "LevelPreviewBridge";
			} else {
				Host.LoadScene(int.Parse(what));
				sceneName = BuildName(Host.LoadedLevel);
			}
			Run(1);
		}

		static void Show(bool all)
		{
			Console.WriteLine("scene: " + sceneName);
			// MenuPosition is null only in the older screens. Its x tells which screen faces the
			// camera: menu screens lie 20 apart, so 300 is the upgrades.
			if(Scenes.MenuPosition != null)
				Console.WriteLine((sceneName == "menu" ? "menu x: " : "shop x: ") + Scenes.MenuPosition.transform.position.x);
			Console.WriteLine("coins: " + Global.player_cannon_coins + " (saved " + PlayerPrefs.GetInt("cannonCoins") + ")");
			GameObject sp = GameObject.Find("SpawnPoint");
			if(sp != null){
				SpawnPoint spawn = sp.GetComponent(typeof(SpawnPoint)) as SpawnPoint;
				Console.WriteLine("health: " + Global.player_total_health_current + "  ammo: " + Global.player_ammo_amount
					+ "  mortars: " + Global.player_mortar_amount + "  score: " + spawn.GetScore());
				GameObject player = spawn.GetPlayerObject();
				if(player){
					Vector3 e = player.transform.rotation.eulerAngles;
					// Euler angles in 0..360 fold to signed degrees: y 350 prints turn -10, x 350
					// (pitched up) prints elevation 10, x 5 prints elevation -5.
					Console.WriteLine("cannon aim: turn " + Math.Round(e.y > 180 ? e.y - 360 : e.y) + ", elevation " + Math.Round(e.x > 180 ? 360 - e.x : -e.x)
						+ "  camera field of view: " + Math.Round((GameObject.Find("Camera").GetComponent(typeof(Camera)) as Camera).fieldOfView));
				}
			}
			List<string> drawn = new List<string>();
			foreach(Host.Item it in Host.Drawn)
				drawn.Add(it.Kind + " \"" + it.Text + "\"");
			if(drawn.Count > 0)
				Console.WriteLine("gui: " + string.Join(", ", drawn));

			// TextMeshes: the scene's labels in view of the touch camera, then any others (popups)
			List<string> texts = Host.Texts();
			// Each text from Host.Texts removes one matching active label from seen, so repeats
			// pair off: two labels "0" and three reported "0" texts leave one "0" for the texts
			// line. Labels out of view print nowhere unless all is given.
			List<string> seen = new List<string>();
			foreach(TextMesh tm in Scenes.Labels){
				if(tm == null || !tm.gameObject.activeInHierarchy)
					continue;
				seen.Add(tm.text);
				if(all || InView(tm.gameObject))
					Console.WriteLine("  " + tm.gameObject.name + ": " + tm.text);
			}
			List<string> others = new List<string>();
			foreach(string t in texts)
				if(!seen.Remove(t))
					others.Add(t);
			if(others.Count > 0)
				Console.WriteLine("texts: " + string.Join(" | ", others));

			List<string> taps = new List<string>();
			foreach(GameObject go in Scenes.Tappables)
				if(go != null && go.activeInHierarchy && InView(go))
					taps.Add(go.name);
			// Listed without InView, as these buttons are placed on the screen by their
			// GUITexture, not near the touch camera.
			foreach(string n in new string[] { "RightFire", "MortarButton", "ZoomButton" }){
				GameObject b = GameObject.Find(n);
				if(b != null)
					taps.Add(n);
			}
			if(taps.Count > 0)
				Console.WriteLine("tap: " + string.Join(" ", taps));
		}

		/// <summary>In front of the active touch camera (the menu's or the shop's).</summary>
		static bool InView(GameObject go)
		{
			if(Scenes.MenuPosition == null)
				return true;
			// The object named menuPosition is the main menu's; any other is a level's
			// ShopPosition with its ShopCamera. An inactive camera puts nothing in view.
			Transform cam = Scenes.MenuPosition.transform.Find(Scenes.MenuPosition.name == "menuPosition" ? "MenuCamera" : "ShopCamera");
			if(cam == null || !cam.gameObject.activeInHierarchy)
				return false;
			Vector3 d = go.transform.position - cam.position;
			// Only x and y are compared: with the camera at x 300 the upgrade buttons at 294 to
			// 306 count and those at 314 do not; a tip parked at y 6 is out, at y 4 in.
			return Mathf.Abs(d.x) < 9 && Mathf.Abs(d.y) < 5.5f;
		}
	}
}
