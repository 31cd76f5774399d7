// The example's build list: one builder per scene, as the engine player would load it. Each
// builder creates only the objects, components and field values that the game's scripts look up
// or read (GameObject.Find names, transform.Find children, prefab components the spawners get,
// the waypoints each level's spawners find). Textures, sounds and skins are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds each scene in code. Every builder starts with Begin, which empties the lists
	/// Program's show reads, and ends with End, which fills the public art and sound fields still
	/// null on each component made through Add. added is the hand-off between the two; Set writes
	/// controller fields by name, and Tap, Button and Text file what they make into Tappables and
	/// Labels.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Amazon build: MenuController and InGameMenuController use AmazonStore.</summary>
		public static bool Amazon;
		/// <summary>Waves in every level (SpawnPoint.noInWaves is DefaultWaves(level, WaveCount)).</summary>
		public static int WaveCount = 20;
		/// <summary>The current scene's tappable objects and labels, for the example's "show".</summary>
		public static List<GameObject> Tappables = new List<GameObject>();
		public static List<TextMesh> Labels = new List<TextMesh>();
		/// <summary>The object the touch camera moves with: the menu's or the in-game shop's menuPosition.</summary>
		public static GameObject MenuPosition;

		/// <summary>
		/// Every component made since Begin through Add or Soldier's AddComponent, prefab
		/// components included; End walks it once and empties it.
		/// </summary>
		static List<Component> added = new List<Component>();

		/// <summary>
		/// Fills Host.BuildList as MenuController and InGameGUI number it: 0 menu, 1 mine,
		/// 2 valley, 3 china, 4 harbour, 5 shark; and, as the engine player does, delivers the
		/// Tapjoy plug-in's replies once a frame.
		/// </summary>
		public static void Register(bool amazon)
		{
			Amazon = amazon;
			Action deliver = TapjoyAndroidManager.DeliverReplies;
			// Two delegates to the same static method compare equal, so a second Register adds the
			// delivery only once.
			if(!Host.EachFrame.Contains(deliver))
				Host.EachFrame.Add(deliver);
			// Cleared first, so a second Register replaces the list; the order of the Adds is the
			// build index.
			Host.BuildList.Clear();
			Host.BuildList.Add(Menu);
			// Each level entry is a small delegate naming its level, so all five share one
			// builder.
			Host.BuildList.Add(delegate { Level("mine"); });
			Host.BuildList.Add(delegate { Level("valley"); });
			Host.BuildList.Add(delegate { Level("china"); });
			Host.BuildList.Add(delegate { Level("harbour"); });
			Host.BuildList.Add(delegate { Level("shark"); });
		}

		/// <summary>
		/// The first count waves of a level: 3 groups rising by one every 5 waves (so cavalry rides
		/// in the first wave), or on the fort 1 ship rising by one every 5 waves.
		/// </summary>
		public static int[] DefaultWaves(string level, int count)
		{
			// Example with count 12: mine gets 3,3,3,3,3,4,4,4,4,4,5,5 and shark gets 1 five
			// times, 2 five times, then 3 twice. A count of 0 gives an empty array; a negative
			// count makes the allocation throw.
			int[] waves = new int[count];
			for(int i = 0; i < count; i++)
				waves[i] = (level == "shark" ? 1 : 3) + i / 5;
			return waves;
		}

		// ---- helpers ----

		static void Begin()
		{
			// MenuPosition is reset too, so a scene that never sets it (the older screens) has
			// everything counted as in view.
			Tappables.Clear();
			Labels.Clear();
			added.Clear();
			MenuPosition = null;
		}

		/// <summary>
		/// With a parent, pos is local and the parent is set first; without one it is a world
		/// position. Example: the tip at (0, 6, 0) under a parent at (300, 1000, 0), as in a level,
		/// lands at world (300, 1006, 0).
		/// </summary>
		static GameObject Obj(string name, Vector3 pos, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if(parent != null){
				go.transform.parent = parent.transform;
				go.transform.localPosition = pos;
			} else {
				go.transform.position = pos;
			}
			return go;
		}

		static T Add<T>(GameObject go) where T : Component
		{
			// Recording each component in added is what lets End find its blank fields.
			T c = go.AddComponent(typeof(T)) as T;
			added.Add(c);
			return c;
		}

		static Collider Box(GameObject go, float x, float y, float z)
		{
			Collider c = Add<Collider>(go);
			c.size = new Vector3(x, y, z);
			return c;
		}

		static TextMesh Text(string name, string text, Vector3 pos, GameObject parent = null)
		{
			// A Text goes to Labels only, not Tappables, so show prints it but never lists it for
			// tapping.
			TextMesh tm = Add<TextMesh>(Obj(name, pos, parent));
			tm.text = text;
			Labels.Add(tm);
			return tm;
		}

		/// <summary>A tappable object: collider, label and the given OnMouseDown component.</summary>
		static GameObject Tap<T>(string name, string label, Vector3 pos, GameObject parent = null) where T : Component
		{
			GameObject go = Obj(name, pos, parent);
			// The box is the hit area; the label sits on the same object, so show lists the button
			// by object name with this text.
			Box(go, 1.6f, 0.8f, 0.2f);
			TextMesh tm = Add<TextMesh>(go);
			tm.text = label;
			Labels.Add(tm);
			Add<T>(go);
			Tappables.Add(go);
			return go;
		}

		/// <summary>A menu button: TouchMenuObject sending message to the controller.</summary>
		static GameObject Button(string name, string message, string label, GameObject controller, Vector3 pos, GameObject parent = null)
		{
			GameObject go = Tap<TouchMenuObject>(name, label, pos, parent);
			TouchMenuObject t = go.GetComponent(typeof(TouchMenuObject)) as TouchMenuObject;
			// Message and controller are filled on the component Tap already added, looked up
			// again by type.
			t.message = message;
			t.controller = controller;
			return go;
		}

		static GameObject Prefab(string name)
		{
			return Host.Prefab(name);
		}

		static GameObject TextPrefab(string name, string text)
		{
			// The TextMesh goes into added but not Labels, so its text is not counted among the
			// scene's labels.
			GameObject p = Prefab(name);
			(Add<TextMesh>(p)).text = text;
			return p;
		}

		static void Set(object target, string field, object value)
		{
			// Field names are used as written; GetField finds only public fields and returns null
			// for any other name, making SetValue throw while the scene is built.
			target.GetType().GetField(field).SetValue(target, value);
		}

		/// <summary>Blank placeholders for the art and sound fields nobody set.</summary>
		static void End()
		{
			// Only public instance fields still null are filled, so anything a builder set stays;
			// each placeholder takes the field's name, Textures at 64 by 64.
			foreach(Component c in added){
				foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
					if(f.GetValue(c) != null)
						continue;
					if(f.FieldType == typeof(Texture))
						f.SetValue(c, new Texture(f.Name, 64, 64));
					else if(f.FieldType == typeof(AudioClip))
						f.SetValue(c, new AudioClip(f.Name));
					else if(f.FieldType == typeof(GUISkin))
						f.SetValue(c, new GUISkin());
				}
			}
			added.Clear();
		}

		/// <summary>A route named prefix+n, prefix+n+"1" … prefix+n+"4" through the given x,z points.</summary>
		static void Route(string prefix, int n, params float[] xz)
		{
			// xz needs ten values, x then z for each point, all at y 0. Route("horseWaypoint", 1,
			// ...) names them horseWaypoint1, horseWaypoint11, horseWaypoint12, horseWaypoint13
			// and horseWaypoint14. Fewer values throw IndexOutOfRangeException.
			for(int i = 0; i < 5; i++)
				Obj(prefix + n + (i == 0 ? "" : i.ToString()), new Vector3(xz[i * 2], 0, xz[i * 2 + 1]));
		}

		/// <summary>A straight route of five points from (sx,sz) to (ex,ez).</summary>
		static void Line(string prefix, int n, float sx, float sz, float ex, float ez)
		{
			float[] xz = new float[10];
			for(int i = 0; i < 5; i++){
				// Points fall at quarters of the way: Line("waypoint", 1, -20, 34, 0, 0) gives x
				// -20, -15, -10, -5, 0 and z 34, 25.5, 17, 8.5, 0.
				xz[i * 2] = sx + (ex - sx) * i / 4;
				xz[i * 2 + 1] = sz + (ez - sz) * i / 4;
			}
			Route(prefix, n, xz);
		}

		// ---- shared menu screens (main menu and in-game shop) ----

		/// <summary>Upgrade screen buttons and labels at (x,y); the labels go to the controller's fields.</summary>
		static void UpgradeScreen(Component ctl, float x, float y)
		{
			// Triples of button name, label and controller field prefix. For i 1 the button
			// "candam" sends "candamtouched", shows "Damage" at x - 2 and fills canLevelText and
			// canCostText; dx runs -6, -2, 2, 6. The tracks row sits at y + 3, the items row at y.
			string[] tracks = { "defred", "Defence", "def", "candam", "Damage", "can", "rof", "Rate of fire", "rof", "expradius", "Blast radius", "rad" };
			for(int i = 0; i < 4; i++){
				float dx = -6 + i * 4;
				Button(tracks[i * 3], tracks[i * 3] + "touched", tracks[i * 3 + 1], ctl.gameObject, new Vector3(x + dx, y + 3, 0));
				Set(ctl, tracks[i * 3 + 2] + "LevelText", Text(tracks[i * 3 + 2] + "LevelText", "0", new Vector3(x + dx, y + 2.2f, 0)));
				Set(ctl, tracks[i * 3 + 2] + "CostText", Text(tracks[i * 3 + 2] + "CostText", "", new Vector3(x + dx, y + 1.6f, 0)));
			}
			string[] items = { "health", "Health pack", "health", "ammo", "Ammo", "ammo", "mortar", "Mortar", "mort", "zoom", "Telescope", "zoom" };
			for(int i = 0; i < 4; i++){
				float dx = -6 + i * 4;
				Button(items[i * 3], items[i * 3] + "touched", items[i * 3 + 1], ctl.gameObject, new Vector3(x + dx, y, 0));
				Set(ctl, items[i * 3 + 2] + "CostText", Text(items[i * 3 + 2] + "CostText", "", new Vector3(x + dx, y - 0.8f, 0)));
				// The telescope's quantity field is zoomText, not zoomQtyText.
				string qty = i == 3 ? "zoomText" : items[i * 3 + 2] + "QtyText";
				Set(ctl, qty, Text(qty, "", new Vector3(x + dx, y - 1.4f, 0)));
			}
			Set(ctl, "coinText", Text("coinText", "0", new Vector3(x - 7, y + 5, 0)));
		}

		static void CoinScreen(Component ctl, float x, float y)
		{
			string[] packs = { "100", "300", "800", "2000" };
			for(int i = 0; i < 4; i++){
				GameObject b = Button(packs[i] + "coins", packs[i] + "coinstouched", packs[i] + " coins", ctl.gameObject, new Vector3(x - 6 + i * 4, y + 2, 0));
				// Each pack field holds the button's own TextMesh, the one show prints as its
				// label; "100" gives the button 100coins, message 100coinstouched and field
				// _100CoinsText.
				Set(ctl, "_" + packs[i] + "CoinsText", b.GetComponent(typeof(TextMesh)));
			}
			Button("coinback", "coinbacktouched", "back", ctl.gameObject, new Vector3(x - 6, y - 3, 0));
		}

		/// <summary>The tip: parked at y+6, shown at y+4 by ShowTip.</summary>
		static void Tip(Component ctl, GameObject parent, float y)
		{
			// Parked 6 above its parent, the tip is outside InView's 5.5 box around a camera at
			// the parent's height; at y + 4 it is inside.
			GameObject tip = Obj("Tip", new Vector3(0, y + 6, 0), parent);
			Set(ctl, "tipMsg", tip);
			Set(ctl, "tipTopLineText", Text("tipTopLineText", "", new Vector3(0, 0.3f, 0), tip));
			Set(ctl, "tipBotLineText", Text("tipBotLineText", "", new Vector3(0, -0.3f, 0), tip));
		}

		/// <summary>The store prefabs both controllers instantiate in Awake.</summary>
		static void Stores(Component ctl)
		{
			// Both store sets are always built, with PlayStore and AmazonStore added to their
			// prefabs; amazon is copied from Amazon when the scene is built.
			GameObject droid = Prefab("PlayStore");
			Add<PlayStore>(droid);
			Set(ctl, "storeDroid", droid);
			Set(ctl, "iabManager", Prefab("IABAndroidManager"));
			Set(ctl, "iabListener", Prefab("IABAndroidEventListener"));
			GameObject ama = Prefab("AmazonStore");
			Add<AmazonStore>(ama);
			Set(ctl, "storeAmazon", ama);
			Set(ctl, "amaManager", Prefab("AmazonIAPManager"));
			Set(ctl, "amaListener", Prefab("AmazonIAPEventListener"));
			Set(ctl, "amazon", Amazon);
		}

		// ---- scene 0: the main menu ----

		/// <summary>
		/// Screens side by side along x, 20 apart as MenuController numbers them; the touch camera is
		/// a child of menuPosition, so it shows the screen at menuPosition's x, from y -5.7 to 5.7
		/// (the tip shows at y 4 and is out of view at y 6).
		/// </summary>
		public static void Menu()
		{
			Begin();
			// menuPosition starts at the origin, on screen 0; MenuPosition lets InView and show
			// follow it.
			GameObject pos = Obj("menuPosition", Vector3.zero);
			MenuPosition = pos;
			// The camera is a child at local z -10, so moving menuPosition along x carries it to
			// the other screens.
			GameObject cam = Obj("MenuCamera", new Vector3(0, 0, -10), pos);
			Add<Camera>(cam);
			Add<OnTouchDown>(cam);

			// Every menu Button below is given this object as controller, so their messages go to
			// MenuController.
			GameObject c = Obj("MenuController", Vector3.zero);
			MenuController mc = Add<MenuController>(c);
			mc.menuPosition = pos;
			GameObject store = Prefab("MenuStore");
			mc.screenStore = Add<MenuStore>(store);
			mc.pingCheck = Prefab("PingCheck");
			Stores(mc);

			// popups in front of the camera
			mc.nagScreen = Obj("NagScreen", new Vector3(0, 0, -5), pos);
			// Popups are children of menuPosition at local z -5, between camera and screens, so
			// they travel with the camera. Their texts and buttons are added before
			// SetActiveRecursively(false) so the children start inactive too; the loading screen
			// stays active.
			Text("nagText", "Upgrade your cannon now?", new Vector3(0, 1, 0), mc.nagScreen);
			Button("later", "latertouched", "later", c, new Vector3(-1.5f, -0.5f, 0), mc.nagScreen);
			Button("upgradenow", "upgradenowtouched", "upgrade now", c, new Vector3(1.5f, -0.5f, 0), mc.nagScreen);
			mc.nagScreen.SetActiveRecursively(false);
			mc.ammoScreen = Obj("AmmoScreen", new Vector3(0, 0, -5), pos);
			Text("ammoText", "Running low on ammo", new Vector3(0, 1, 0), mc.ammoScreen);
			Button("laterammo", "laterammotouched", "later", c, new Vector3(-1.5f, -0.5f, 0), mc.ammoScreen);
			Button("buyammo", "buyammotouched", "buy ammo", c, new Vector3(1.5f, -0.5f, 0), mc.ammoScreen);
			mc.ammoScreen.SetActiveRecursively(false);
			mc.loadingScreen = Obj("LoadingScreen", new Vector3(0, 0, -5), pos);
			Text("loadingText", "Loading...", Vector3.zero, mc.loadingScreen);
			// The tip hangs under menuPosition, so it moves with the camera like the popups.
			Tip(mc, pos, 0);

			// 0 choose side
			Button("confederate", "confedflagtouched", "Confederate", c, new Vector3(-4, 3, 0));
			Button("union", "unionflagtouched", "Union", c, new Vector3(4, 3, 0));
			Button("controls", "viewcontrolstouched", "Controls", c, new Vector3(-4, 0, 0));
			Button("controlsstand", "viewcontrolsstandtouched", "Controls (tablet)", c, new Vector3(4, 0, 0));
			Button("moreapps", "moreappstouched", "More games", c, new Vector3(-4, -3, 0));
			Button("exit", "exitTouched", "Exit", c, new Vector3(4, -3, 0));
			// 20 level select
			mc.button3 = Button("levelone", "levelonetouched", "Mine", c, new Vector3(14, 4, 0));
			Button("leveltwo", "leveltwotouched", "Cross Keys", c, new Vector3(18, 4, 0));
			mc.button4 = Button("levelthree", "levelthreetouched", "Harbour", c, new Vector3(22, 4, 0));
			mc.button5 = Button("levelfour", "levelfourtouched", "Bridge", c, new Vector3(26, 4, 0));
			Button("levelfive", "levelfivetouched", "Fort", c, new Vector3(14, 2, 0));
			Button("scores", "viewscorestouched", "Scores", c, new Vector3(18, 2, 0));
			Button("upgrades", "cannonupgradestouched", "Upgrades", c, new Vector3(22, 2, 0));
			GameObject skirm = Button("skirmish", "skirmtoggletouched", "off", c, new Vector3(26, 2, 0));
			Button("leaderboards", "leaderboardstouched", "Leaderboards", c, new Vector3(14, 0, 0));
			Button("achievements", "acheivementstouched", "Achievements", c, new Vector3(18, 0, 0));
			Button("levelselectback", "levelselectbacktouched", "back", c, new Vector3(14, -3, 0));
			// 40 scoreboard
			ScoreBoardScript sb = Add<ScoreBoardScript>(Obj("ScoreBoard", new Vector3(40, 0, 0)));
			// The prefixes give ScoreBoardScript fields from mineScore and mineSkScore through
			// sharkScore and sharkSkScore, one row per level from y 4 down to 0, in columns at x
			// 36 and 42.
			string[] lv = { "mine", "val", "cross", "harb", "shark" };
			for(int i = 0; i < 5; i++){
				Set(sb, lv[i] + "Score", Text(lv[i] + "Score", "0", new Vector3(36, 4 - i, 0)));
				Set(sb, lv[i] + "SkScore", Text(lv[i] + "SkScore", "0", new Vector3(42, 4 - i, 0)));
			}
			Button("scoreboardback", "scoreboardbacktouched", "back", c, new Vector3(34, -3, 0));
			// 60-140 level previews
			string[] pv = { "mine", "mineprev", "mine", "bridge", "bridgeprev", "valley", "cross", "crossprev", "cross", "harbour", "harbprev", "harb", "fort", "sharkprev", "shark" };
			string[] play = { "playmine", "playbridge", "playcross", "playharb", "playshark" };
			string[] reset = { "resetmineouched", "resetbridgetouched", "resetcrossouched", "resetharbourtouched", "resetsharktouched" };
			for(int i = 0; i < 5; i++){
				float x = 60 + i * 20;
				Button("play" + pv[i * 3], play[i] + "touched", "Play", c, new Vector3(x + 4, -2, 0));
				Button(pv[i * 3 + 1] + "back", pv[i * 3 + 1] + "backtouched", "back", c, new Vector3(x - 6, -3, 0));
				Button("reset" + pv[i * 3], reset[i], "reset", c, new Vector3(x, -2, 0));
				Set(mc, pv[i * 3 + 2] + "WaveText", Text(pv[i * 3 + 2] + "WaveText", "0", new Vector3(x, 0, 0)));
			}
			// 160-280 control screens, 200 the end screen
			Button("nextcontrol", "nextcontroltouched", "next", c, new Vector3(164, -3, 0));
			Button("backcontrol", "backcontroltouched", "back", c, new Vector3(154, -3, 0));
			Button("backcontrol2", "backcontroltouched", "back", c, new Vector3(174, -3, 0));
			Button("endgameback", "endgamebacktouched", "back", c, new Vector3(194, -3, 0));
			Button("nextcontrols1", "nextcontroltoucheds1", "next", c, new Vector3(224, -3, 0));
			Button("nextcontrols2", "nextcontroltoucheds2", "next", c, new Vector3(244, -3, 0));
			Button("nextcontrols3", "nextcontroltoucheds3", "next", c, new Vector3(264, -3, 0));
			for(int i = 0; i < 4; i++)
				Button("backcontrols" + (i + 1), "backcontroltoucheds", "back", c, new Vector3(214 + i * 20, -3, 0));
			// 300 upgrades
			UpgradeScreen(mc, 300, 0);
			Button("shop", "shoptouched", "Shop", c, new Vector3(302, -3, 0));
			Button("upgradeback", "upgradebacktouched", "back", c, new Vector3(294, -3, 0));
			// 320 in-app purchases
			mc.removeAdsTM = Button("removeads", "removeadstouched", "", c, new Vector3(314, 3, 0)).GetComponent(typeof(TextMesh)) as TextMesh;
			// The four purchase buttons start with empty labels; their TextMesh components go to
			// the controller's TM fields, removeAdsTM included.
			mc.tripleRewardsTM = Button("triplerewards", "triplerewardstouched", "", c, new Vector3(318, 3, 0)).GetComponent(typeof(TextMesh)) as TextMesh;
			mc.unlockLevelsTM = Button("unlocklevels", "unlocklevelstouched", "", c, new Vector3(322, 3, 0)).GetComponent(typeof(TextMesh)) as TextMesh;
			mc.ultraPackTM = Button("ultrapack", "ultrapacktouched", "", c, new Vector3(326, 3, 0)).GetComponent(typeof(TextMesh)) as TextMesh;
			Button("restore", "restorepurchasestouched", "Restore purchases", c, new Vector3(314, 0, 0));
			Button("buycoins", "buycoinstouched", "Buy coins", c, new Vector3(318, 0, 0));
			Button("tapjoymenu", "tapjoymenutouched", "Free coins", c, new Vector3(322, 0, 0));
			Button("iapback", "iapbacktouched", "back", c, new Vector3(314, -3, 0));
			// 340 coin packs
			CoinScreen(mc, 340, 0);
			// 360 free level select
			Button("free_levelone", "levelonetouched", "Mine", c, new Vector3(354, 4, 0));
			// The free level select reuses the paid one's messages, so both run the same handlers;
			// it offers only Mine, Cross Keys and Harbour, with wave texts just below each.
			Button("free_leveltwo", "leveltwotouched", "Cross Keys", c, new Vector3(358, 4, 0));
			Button("free_levelthree", "levelthreetouched", "Harbour", c, new Vector3(362, 4, 0));
			Button("lockedlevels", "lockedlevelstouched", "More levels", c, new Vector3(366, 4, 0));
			Button("free_scores", "viewscorestouched", "Scores", c, new Vector3(354, 2, 0));
			Button("free_upgrades", "cannonupgradestouched", "Upgrades", c, new Vector3(358, 2, 0));
			GameObject skirm2 = Button("free_skirmish", "skirmtoggletouched", "off", c, new Vector3(362, 2, 0));
			Button("free_back", "levelselectbacktouched", "back", c, new Vector3(354, -3, 0));
			mc.mineFreeWaveText = Text("mineFreeWaveText", "0", new Vector3(354, 3.3f, 0));
			mc.crossFreeWaveText = Text("crossFreeWaveText", "0", new Vector3(358, 3.3f, 0));
			mc.harbFreeWaveText = Text("harbFreeWaveText", "0", new Vector3(362, 3.3f, 0));
			// Both skirmish toggles, paid and free, start labelled "off".
			mc.skirmbuttonArray = new GameObject[] { skirm, skirm2 };
			// 380 Tapjoy
			TapjoyCallback tj = Add<TapjoyCallback>(Obj("TapjoyCallback", new Vector3(380, 0, 0)));
			// The Tapjoy buttons carry their own components instead of TouchMenuObject; only
			// tapback goes through MenuController.
			tj.tapgoldText = Text("tapgoldText", "0", new Vector3(376, 5, 0));
			tj.tapgoldText2 = Text("tapgoldText2", "0", new Vector3(384, 5, 0));
			Tap<Spend20GoldButton>("spend20", "20 coins", new Vector3(374, 3, 0));
			Tap<Spend50GoldButton>("spend50", "50 coins", new Vector3(378, 3, 0));
			Tap<Spend100GoldButton>("spend100", "100 coins", new Vector3(382, 3, 0));
			Tap<Spend200GoldButton>("spend200", "200 coins", new Vector3(386, 3, 0));
			Tap<EarnTapGoldButton>("earn", "Earn points", new Vector3(374, 0, 0));
			Tap<RefreshButton>("refresh", "Refresh", new Vector3(378, 0, 0));
			Tap<BuyVirtualGoodsButton>("buygoods", "Unlock items", new Vector3(382, 0, 0));
			Button("tapback", "tapbacktouched", "back", c, new Vector3(374, -3, 0));
			End();
		}

		// ---- scenes 1-5: the levels ----

		/// <summary>
		/// One level. The player's cannon stands at the origin facing +z; enemies come from +z and
		/// stop 14 to 36 units away, within a shot (about 15 ahead level, 36 at the highest
		/// elevation). The joystick turns the camera and, through a MouseOrbit of its own with no
		/// distance, the cannon.
		/// </summary>
		public static void Level(string level)
		{
			Begin();
			// the spawner first: it starts before the scripts that read what its Start sets (the game mode)
			GameObject sp = Obj("SpawnPoint", Vector3.zero);
			Add<AudioSource>(sp);
			SpawnPoint spawn = Add<SpawnPoint>(sp);
			Host.AddLayer("sharkBoatLayer");
			Host.AddLayer("sharkShipLayer");
			Terrain terrain = Add<Terrain>(Obj("Terrain", Vector3.zero));
			// Ground at height 0 matches the y 0 of every waypoint.
			terrain.height = 0;
			GameObject playerPos = Obj("PlayerPos", Vector3.zero);

			// controls
			GameObject joy = Obj("LeftJoystick", Vector3.zero);
			Joystick stick = Add<Joystick>(joy);
			Add<GUITexture>(joy).pixelInset = new Rect(20, 150, 128, 128);
			GameObject fire = Obj("RightFire", Vector3.zero);
			// Both insets are 128 pixels square at y 150, 20 pixels from their side: the fire
			// button's left edge at ScreenWidth - 148 leaves 20 after its 128.
			Add<GUITexture>(fire).pixelInset = new Rect(Host.ScreenWidth - 148, 150, 128, 128);
			Add<PlayerFire>(fire);
			GameObject cam = Obj("Camera", new Vector3(0, 2, -5));
			Camera camera = Add<Camera>(cam);
			Add<InGameGUI>(cam);
			// The camera's orbit and the cannon's in PlayerPrefab read the same stick with the
			// same -60 to 60 limits.
			MouseOrbit orbit = Add<MouseOrbit>(cam);
			orbit.rotateJoystick = stick;
			orbit.xMinLimit = -60;
			orbit.xMaxLimit = 60;
			Add<ZoomScript>(cam).zoomDist = 2;
			Add<PhoneFPS>(cam);
			GameObject mortar = Obj("MortarButton", Vector3.zero);
			Add<GUITexture>(mortar);
			// the artillery lobs its shell at 45 degrees over the cannon, landing about 15 ahead
			GameObject artillery = Obj("Artillery", new Vector3(0, 0, -26));
			artillery.transform.rotation = Quaternion.Euler(-45, 0, 0);
			GameObject shell = Prefab("MortarShell");
			Box(shell, 0.5f, 0.5f, 0.5f);
			Add<CannonBall>(shell);
			// The launcher gets the shell prefab's Rigidbody, made on this line, and MortarButton
			// gets the artillery object.
			Add<MortarLauncher>(artillery).shell = Add<Rigidbody>(shell);
			Add<MortarButton>(mortar).artillery = artillery;
			// ZoomButton.Start hangs its inset just below this viewport point: beside the mortar button,
			// clear of the shop's and the coin screen's buttons
			GameObject zoom = Obj("ZoomButton", new Vector3(0.09f, 0.11f, 0));
			Add<GUITexture>(zoom);
			Add<ZoomButton>(zoom).m_camera = cam;

			// effects
			GameObject water = Obj("Water", new Vector3(0, -0.5f, 35));
			// The trigger box is 200 wide and 30 deep around (0, -0.5, 35): x -100 to 100, z 20 to
			// 50, y -1.25 to 0.25.
			Box(water, 200, 1.5f, 30).isTrigger = true;
			Add<waterSplash>(water);
			GameObject headlight = Obj("CameraLight", new Vector3(0, 2, -5));
			Add<Light>(headlight);
			Add<FollowTransform>(headlight).targetTransform = cam.transform;
			(headlight.GetComponent(typeof(FollowTransform)) as FollowTransform).faceForward = true;
			// The flash prefab is handed to both player cannons as the gun's fireEffect.
			GameObject flash = Prefab("FireFlash");
			Add<Light>(flash);
			Add<quickLightFlash>(flash);

			// win, lose and in-game shop
			Camera win = Add<Camera>(Obj("WinCamera", new Vector3(0, 10, -15)));
			Camera lose = Add<Camera>(Obj("LoseCamera", new Vector3(0, 10, -15)));
			// The shop stands at (300, 1000), far from the battlefield. Its camera is a child at
			// local z -10, and since MenuPosition's name here is not menuPosition, InView uses
			// ShopCamera.
			GameObject shopPos = Obj("ShopPosition", new Vector3(300, 1000, 0));
			MenuPosition = shopPos;
			GameObject shopCam = Obj("ShopCamera", new Vector3(0, 0, -10), shopPos);
			Add<Camera>(shopCam);
			Add<OnTouchDown>(shopCam);
			// The in-game controller shares the shop's position, so UpgradeScreen at (300, 1000)
			// falls within the shop camera's view box.
			GameObject s = Obj("InGameMenu", new Vector3(300, 1000, 0));
			InGameMenuController igm = Add<InGameMenuController>(s);
			igm.menuPosition = shopPos;
			Stores(igm);
			Tip(igm, s, 0);
			UpgradeScreen(igm, 300, 1000);
			// The bottom row at y 997 and the top row at 1005 both stay within 5.5 of the camera's
			// 1000.
			Button("getcoins", "getcoinstouched", "Get coins", s, new Vector3(294, 997, 0));
			Button("buycoins", "buycoinstouched", "Buy coins", s, new Vector3(298, 997, 0));
			Button("tapjoy", "tapjoymenutouched", "Free coins", s, new Vector3(302, 997, 0));
			Button("exit", "exittouched", "Quit to menu", s, new Vector3(306, 997, 0));
			GameObject next = Button("nextwave", "nextwavetouched", "Next wave", s, new Vector3(306, 1005, 0));
			GameObject back = Button("back", "upgradebacktouched", "back", s, new Vector3(294, 1005, 0));
			// At x 340 the coin packs are in view only when ShopPosition's x is near 340, 40
			// beyond the upgrades.
			CoinScreen(igm, 340, 1000);

			// the spawner's fields
			spawn.level = level;
			spawn.mainCamera = camera;
			spawn.cameraWin = win;
			spawn.cameraLoose = lose;
			spawn.menuCamera = shopCam;
			spawn.nextWaveButton = next;
			spawn.backButton = back;
			spawn.playerPos = playerPos.transform;
			spawn.playerRot = Quaternion.identity;
			spawn.guiTimeOut = 3;
			spawn.minRange = 14;
			spawn.maxRange = 18;
			// noInWaves and waveTimes get the same length; with WaveCount 20 there are twenty
			// entries each, every wave given 12.
			int[] waves = DefaultWaves(level, WaveCount);
			spawn.noInWaves = waves;
			spawn.waveTimes = new int[waves.Length];
			for(int i = 0; i < waves.Length; i++)
				spawn.waveTimes[i] = 12;

			// combo, the "+1" popup, is shared by officers, ships and boats as their pointsCombo.
			GameObject combo = TextPrefab("PointsCombo", "+1");
			spawn.doubleKillCombo = TextPrefab("DoubleKill", "Double kill!");
			spawn.tripleKillCombo = TextPrefab("TripleKill", "Triple kill!");
			spawn.quadKillCombo = TextPrefab("QuadKill", "Quad kill!");
			spawn.epicKillCombo = TextPrefab("EpicKill", "Epic kill!");
			spawn.legKillCombo = TextPrefab("LegendaryKill", "Legendary kill!");
			spawn.oneDollar = TextPrefab("OneDollar", "$1");
			spawn.twoDollar = TextPrefab("TwoDollar", "$2");
			spawn.threeDollar = TextPrefab("ThreeDollar", "$3");
			spawn.fourDollar = TextPrefab("FourDollar", "$4");
			spawn.fiveDollar = TextPrefab("FiveDollar", "$5");
			spawn.sixDollar = TextPrefab("SixDollar", "$6");
			spawn.tenDollar = TextPrefab("TenDollar", "$10");
			spawn.twelveDollar = TextPrefab("TwelveDollar", "$12");
			spawn.fifteenDollar = TextPrefab("FifteenDollar", "$15");
			spawn.thirtyDollar = TextPrefab("ThirtyDollar", "$30");

			// One ball prefab serves both cannons; both sides' cannons are built and SpawnPoint
			// gets both.
			Rigidbody ball = CannonBallPrefab();
			spawn.unionPlayer = PlayerPrefab("UnionCannon", ball, flash, stick);
			spawn.confedPlayer = PlayerPrefab("ConfederateCannon", ball, flash, stick);

			GameObject halfMan = Prefab("HalfMan");
			Add<Rigidbody>(halfMan);
			// The fort branch returns after its own End, so it gets no squads, enemy cannons or
			// cavalry; boats land on an arc at z 22 to 24 and their men at z 11 to 12.
			if(level == "shark"){
				Obj("landing1", new Vector3(-10, 0, 22));
				Obj("landing2", new Vector3(0, 0, 24));
				Obj("landing3", new Vector3(10, 0, 22));
				Obj("guylanding1", new Vector3(-6, 0, 11));
				Obj("guylanding2", new Vector3(0, 0, 12));
				Obj("guylanding3", new Vector3(6, 0, 11));
				// Found by name right after being made; both boats share one array and both
				// boat-guy prefabs the other.
				Transform[] landing = { Host.Find("landing1").transform, Host.Find("landing2").transform, Host.Find("landing3").transform };
				Transform[] guyLanding = { Host.Find("guylanding1").transform, Host.Find("guylanding2").transform, Host.Find("guylanding3").transform };
				spawn.unionSharkBoat = SharkBoatPrefab("UnionSharkBoat", landing, combo, halfMan);
				spawn.confedSharkBoat = SharkBoatPrefab("ConfederateSharkBoat", landing, combo, halfMan);
				spawn.unionSharkBoatGuy = Soldier("UnionSharkBoatGuy", typeof(SharkBoatGuy), typeof(DamageReceiverBoatGuy));
				spawn.confedSharkBoatGuy = Soldier("ConfederateSharkBoatGuy", typeof(SharkBoatGuy), typeof(DamageReceiverBoatGuy));
				(spawn.unionSharkBoatGuy.GetComponent(typeof(SharkBoatGuy)) as SharkBoatGuy).landingPoints = guyLanding;
				(spawn.confedSharkBoatGuy.GetComponent(typeof(SharkBoatGuy)) as SharkBoatGuy).landingPoints = guyLanding;
				spawn.sharkShipSpawnPos = Obj("sharkShipSpawnPos", new Vector3(-50, 0, 40)).transform;
				spawn.sharkShipSpawnPos2 = Obj("sharkShipSpawnPos2", new Vector3(50, 0, 40)).transform;
				spawn.sharkShip = SharkShipPrefab("SharkShip", combo, -1);
				spawn.sharkShip2 = SharkShipPrefab("SharkShip2", combo, 1);
				spawn.initBoat1 = Obj("initBoat1", new Vector3(-30, 0, 36)).transform;
				spawn.initBoat2 = Obj("initBoat2", new Vector3(-10, 0, 40)).transform;
				spawn.initBoat3 = Obj("initBoat3", new Vector3(10, 0, 40)).transform;
				spawn.initBoat4 = Obj("initBoat4", new Vector3(30, 0, 36)).transform;
				End();
				return;
			}

			// squads: four routes ending at the player; officers stop 15 away, soldiers 14 to 18
			Line("waypoint", 1, -20, 34, 0, 0);
			// The four squad routes start at (-20, 34), (20, 34), (-7, 40) and (7, 40) and all end
			// at the origin, where the player stands; each makes waypointN and waypointN1 to
			// waypointN4.
			Line("waypoint", 2, 20, 34, 0, 0);
			Line("waypoint", 3, -7, 40, 0, 0);
			Line("waypoint", 4, 7, 40, 0, 0);
			spawn.unionOfficer = Officer("UnionOfficer", false, combo);
			spawn.unionFlagOfficer = Officer("UnionFlagOfficer", true, combo);
			spawn.confedOfficer = Officer("ConfederateOfficer", false, combo);
			spawn.confedFlagOfficer = Officer("ConfederateFlagOfficer", true, combo);
			spawn.unionSquadMember = Soldier("UnionSoldier", typeof(SeekerLoopingClone), typeof(DamageReceiver));
			spawn.confedSquadMember = Soldier("ConfederateSoldier", typeof(SeekerLoopingClone), typeof(DamageReceiver));

			if(level == "mine" || level == "china" || level == "valley"){
				// enemy cannons stop about 20 away and fire
				int routes = level == "valley" ? 6 : 3;
				// f spreads the routes: six routes give f from -2.5 to 2.5 in steps of 1, three
				// give -2.5, 0 and 2.5. Each runs from x 12f at z 45 to x 4f at z 19, so the outer
				// ones end at (±10, 19), about 21.5 from the player.
				for(int i = 0; i < routes; i++){
					float f = routes == 6 ? i - 2.5f : (i - 1) * 2.5f;
					Line("cannonWaypoint", i + 1, f * 12, 45, f * 4, 19);
				}
				spawn.unionEnemyCannon = EnemyCannon("UnionEnemyCannon");
				spawn.confedEnemyCannon = EnemyCannon("ConfederateEnemyCannon");
			}
			if(level == "mine" || level == "china"){
				// cavalry rides across the front and leaves
				Route("horseWaypoint", 1, -50, 25, -25, 20, 0, 18, 25, 20, 50, 25);
				// One route from x -50 to 50, nearest the player at (0, 18) in the middle; leads
				// and followers share it.
				spawn.unionCavalryLead = Cavalry("UnionCavalryLead", true);
				spawn.confedCavalryLead = Cavalry("ConfederateCavalryLead", true);
				spawn.unionCavalry = Cavalry("UnionCavalry", false);
				spawn.confedCavalry = Cavalry("ConfederateCavalry", false);
			}
			if(level == "mine"){
				spawn.initSquad1 = Obj("initSquad1", new Vector3(-10, 0, 32)).transform;
				spawn.initSquad2 = Obj("initSquad2", new Vector3(10, 0, 32)).transform;
				spawn.initSquad3 = Obj("initSquad3", new Vector3(-5, 0, 36)).transform;
				spawn.initSquad4 = Obj("initSquad4", new Vector3(5, 0, 36)).transform;
			}
			if(level == "harbour"){
				// the ship stops 30 away, lands its boats, then leaves
				Route("shipwaypoint", 1, -60, 40, -45, 36, -30, 33, -15, 31, 0, 30);
				// The arrival route ends at (0, 30) and the leave route starts at (15, 32).
				Route("shipleavewaypoint", 1, 15, 32, 30, 36, 45, 42, 60, 50, 75, 60);
				for(int i = 0; i < 3; i++){
					// ex puts the three boats' landings at x -8, 0 and 8 on z 22; each landing's
					// men then walk in four steps to the origin, for ex -8 through (-6.4, 19),
					// (-4.8, 17) and (-3.2, 14).
					float ex = (i - 1) * 8;
					Line("boatwaypoint", i + 1, 0, 29, ex, 22);
					Route("boatguywaypoint", i + 1, ex, 22, ex * 0.8f, 19, ex * 0.6f, 17, ex * 0.4f, 14, 0, 0);
				}
				spawn.ship = ShipPrefab("Ship", combo);
				spawn.unionBoat = BoatPrefab("UnionBoat", combo, halfMan);
				spawn.confedBoat = BoatPrefab("ConfederateBoat", combo, halfMan);
				spawn.unionBoatGuy = Soldier("UnionBoatGuy", typeof(SeekerLoopingBoatGuy), typeof(DamageReceiverBoatGuy));
				spawn.confedBoatGuy = Soldier("ConfederateBoatGuy", typeof(SeekerLoopingBoatGuy), typeof(DamageReceiverBoatGuy));
			}
			End();
		}

		// ---- level prefabs ----

		static Rigidbody CannonBallPrefab()
		{
			GameObject p = Prefab("CannonBall_standalone");
			// The Rigidbody is returned because PlayerGun.projectile takes one.
			Rigidbody rb = Add<Rigidbody>(p);
			Box(p, 0.5f, 0.5f, 0.5f);
			Add<CannonBall>(p);
			return rb;
		}

		/// <summary>
		/// The player's cannon: gun, barrels (pitched up 3 degrees) and a MouseOrbit with no
		/// distance, so the joystick turns the cannon where it stands.
		/// </summary>
		static GameObject PlayerPrefab(string name, Rigidbody ball, GameObject flash, Joystick stick)
		{
			GameObject p = Prefab(name);
			Rigidbody rb = Add<Rigidbody>(p);
			// Kinematic and without gravity, so physics forces do not move the cannon.
			rb.isKinematic = true;
			rb.useGravity = false;
			Box(p, 2, 2, 3);
			Add<Animation>(p);
			AudioSource audio = Add<AudioSource>(p);
			Obj("gun", new Vector3(0, 1, 1.5f), p);
			Obj("union_barrel", new Vector3(0, 1, 0.5f), p).transform.localRotation = Quaternion.Euler(-3, 0, 0);
			Obj("confederate_barrel", new Vector3(0, 1, 0.5f), p).transform.localRotation = Quaternion.Euler(-3, 0, 0);
			PlayerGun gun = Add<PlayerGun>(p);
			gun.projectile = ball;
			gun.fireEffect = flash;
			gun.audioSrc = audio;
			Add<PlayerDamageReceiver>(p).detonationDelay = 0.5f;
			Add<PlayerAnim>(p).audioSrc = audio;
			MouseOrbit aim = Add<MouseOrbit>(p);
			aim.distance = 0;
			aim.heightOffset = 0;
			aim.yMaxLimit = 10;
			aim.xMinLimit = -60;
			aim.xMaxLimit = 60;
			aim.rotateJoystick = stick;
			return p;
		}

		static GameObject Body(string name)
		{
			GameObject p = Prefab(name);
			// The base of every enemy prefab: gravity off, a 1.5 by 2 by 1.5 box, Animation and
			// AudioSource; ship and boat prefabs fetch this box again to resize it.
			Add<Rigidbody>(p).useGravity = false;
			Box(p, 1.5f, 2, 1.5f);
			Add<Animation>(p);
			Add<AudioSource>(p);
			return p;
		}

		static GameObject Soldier(string name, Type mover, Type receiver)
		{
			GameObject p = Body(name);
			// The mover and receiver types come from the caller, so AddComponent takes a Type here
			// and the results go into added by hand, as Add would do.
			added.Add(p.AddComponent(mover));
			added.Add(p.AddComponent(receiver));
			Add<MachineGun>(p);
			Obj("musketPos", new Vector3(0, 1.5f, 1), p);
			return p;
		}

		static GameObject Officer(string name, bool flag, GameObject combo)
		{
			GameObject p = Body(name);
			// Flag officers get no MachineGun; every officer gets musketPos and four cloneSpace
			// children ahead of it, at local z 2 to 3.
			Add<SeekerLoopingOfficer>(p).isFlagMan = flag;
			Add<OfficerDamageReceiver>(p).pointsCombo = combo;
			if(!flag)
				Add<MachineGun>(p);
			Obj("musketPos", new Vector3(0, 1.5f, 1), p);
			Obj("cloneSpaceMid", new Vector3(0, 0, 3), p);
			Obj("cloneSpaceLeft_01", new Vector3(-2, 0, 2), p);
			Obj("cloneSpaceRight_01", new Vector3(2, 0, 2), p);
			Obj("cloneSpaceLeft_02", new Vector3(-4, 0, 3), p);
			return p;
		}

		static GameObject EnemyCannon(string name)
		{
			GameObject p = Body(name);
			Add<SeekerLoopingCannon>(p).loop = false;
			Add<CannonDamageReceiver>(p);
			Add<EnemyCannonLauncher>(p);
			return p;
		}

		static GameObject Cavalry(string name, bool lead)
		{
			GameObject p = Body(name);
			if(lead){
				// Only the lead carries cloneSpace children, 3 behind it at local z -3: one in the
				// middle and one 3 to each side.
				Add<SeekerLoopingCavLead>(p).loop = false;
				Obj("cloneSpaceMid", new Vector3(0, 0, -3), p);
				Obj("cloneSpaceLeft_03", new Vector3(-3, 0, -3), p);
				Obj("cloneSpaceRight_02", new Vector3(3, 0, -3), p);
			} else {
				Add<SeekerLoopingCav>(p);
			}
			Add<CavDamageReceiver>(p);
			return p;
		}

		static GameObject ShipPrefab(string name, GameObject combo)
		{
			GameObject p = Body(name);
			(p.GetComponent(typeof(Collider)) as Collider).size = new Vector3(6, 6, 16);
			// The ship's box grows to 6 by 6 by 16 after Body made it 1.5 by 2 by 1.5.
			Add<SeekerLoopingShip>(p).loop = false;
			Add<EnemyShipLauncher>(p);
			Add<ShipDamageReceiver>(p).pointsCombo = combo;
			return p;
		}

		static GameObject BoatPrefab(string name, GameObject combo, GameObject halfMan)
		{
			GameObject p = Body(name);
			(p.GetComponent(typeof(Collider)) as Collider).size = new Vector3(3, 2, 5);
			SeekerLoopingBoat boat = Add<SeekerLoopingBoat>(p);
			boat.loop = false;
			// The four man children run from local z 1.5 to -1.5 along the boat, 1 up.
			boat.manOne = Obj("man1", new Vector3(0, 1, 1.5f), p);
			boat.manTwo = Obj("man2", new Vector3(0, 1, 0.5f), p);
			boat.manThree = Obj("man3", new Vector3(0, 1, -0.5f), p);
			boat.manFour = Obj("man4", new Vector3(0, 1, -1.5f), p);
			BoatDamageReceiver r = Add<BoatDamageReceiver>(p);
			r.pointsCombo = combo;
			r.halfMan = halfMan;
			return p;
		}

		/// <summary>A fort ship sailing across the front, 28 to 36 away, and back; side -1 starts on the left.</summary>
		static GameObject SharkShipPrefab(string name, GameObject combo, int side)
		{
			GameObject p = Body(name);
			(p.GetComponent(typeof(Collider)) as Collider).size = new Vector3(6, 6, 16);
			SharkShip ship = Add<SharkShip>(p);
			// side flips the x values: side -1 gives x -40, -20, 0, 20, 40, 0 and side 1 the
			// mirror. z is 28 plus a fifth of |x|, so 36, 32, 28, 32, 36, and the sixth point is
			// set to 36 directly. The waypoints are scene objects, not children of the ship.
			float[] xs = { -40, -20, 0, 20, 40, 0 };
			ship.waypoint = new Transform[6];
			for(int i = 0; i < 6; i++)
				ship.waypoint[i] = Obj(name + "Waypoint" + (i + 1), new Vector3(-side * xs[i], 0, i == 5 ? 36 : 28 + Math.Abs(xs[i]) / 5)).transform;
			// boatSpawnPoint is a child at local z -4.
			ship.boatSpawnPoint = Obj("boatSpawnPoint", new Vector3(0, 0, -4), p).transform;
			Add<EnemyShipLauncher>(p);
			Add<ShipDamageReceiver>(p).pointsCombo = combo;
			return p;
		}

		static GameObject SharkBoatPrefab(string name, Transform[] landing, GameObject combo, GameObject halfMan)
		{
			GameObject p = Body(name);
			(p.GetComponent(typeof(Collider)) as Collider).size = new Vector3(3, 2, 5);
			SharkBoat boat = Add<SharkBoat>(p);
			// Both sides' boats share the one landing array made in Level.
			boat.landingPoints = landing;
			boat.manOne = Obj("man1", new Vector3(0, 1, 1.5f), p);
			boat.manTwo = Obj("man2", new Vector3(0, 1, 0.5f), p);
			boat.manThree = Obj("man3", new Vector3(0, 1, -0.5f), p);
			boat.manFour = Obj("man4", new Vector3(0, 1, -1.5f), p);
			SharkBoatDamageReceiver r = Add<SharkBoatDamageReceiver>(p);
			r.pointsCombo = combo;
			r.halfMan = halfMan;
			return p;
		}

		// ---- the two older OnGUI screens, opened as scenes of their own ----

		public static void LevelMenueHudScene()
		{
			Begin();
			// The lone object's name is what Program's Run looks for to tell whether the screen is
			// still open; Begin left MenuPosition null, so InView counts everything as in view.
			Add<LevelMenueHud>(Obj("LevelMenueHud", Vector3.zero));
			End();
		}

		public static void LevelPreviewBridgeScene()
		{
			Begin();
			// Same pattern as the hud screen, with the object named as Program's "bridge" load
			// labels it.
			Add<LevelPreviewBridge>(Obj("LevelPreviewBridge", Vector3.zero));
			End();
		}
	}
}
