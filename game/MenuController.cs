/*
 * Runs the main menu of a cannon game. On load it sets up an in-app store, ads and analytics, then
 * fills the upgrade, shop and wave labels from Global and PlayerPrefs. After that it works as a
 * string state machine: Message stores a command, and the next Update acts on it once and resets
 * state to "waiting_for_message". Acting on a command can mean moving menuPosition along x to show
 * another screen, spending coins on upgrades, starting store purchases or loading a level. Coins
 * are kept both in Global.player_cannon_coins and in PlayerPrefs "cannonCoins", and Update reloads
 * the Global copy every frame, so every spend is saved to PlayerPrefs at once. Analytics events
 * share one dictionary that is filled, passed to Analyse and cleared each time.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Unity calls Awake, then Start, then Update every frame. Start is a coroutine so it can wait for
/// LoadScript. Its store and ad code depends on the objects Awake creates. Public fields are set in
/// the inspector.
/// </summary>
[System.Serializable]
public class MenuController : MonoBehaviour {
	/// <summary>
	/// When set, Awake marks Global.isPaid and saves "removeads" as 1. That value stops Start from
	/// caching ads and stops WaitToShowInterstitial from showing one. Start also skips the
	/// interstitial call outright when this is true.
	/// </summary>
	public bool paid;
	/// <summary>
	/// Picks the Amazon store prefabs and ChartBoost credentials instead of the Android ones. Every
	/// store call below branches on this flag, because Awake sets only one of storeComponentDroid
	/// and storeComponentAmazon.
	/// </summary>
	public bool amazon;
	/// <summary>
	/// The x coordinate of this object decides which menu screen is shown. Screens are changed by
	/// setting x to one of the *ScreenPos values below, and Escape handling reads the same x back
	/// to find the current screen.
	/// </summary>
	public GameObject menuPosition;
	/// <summary>
	/// The prefab that Awake instantiates when no "MenuStore(Clone)" object exists in the scene.
	/// </summary>
	public MenuStore screenStore;
	/// <summary>
	/// Either the instance Awake just created or the one already present, found by name. Start asks
	/// it for GetScreen to decide which screen opens first.
	/// </summary>
	private MenuStore menuStore;
	public GameObject nagScreen;
	public GameObject ammoScreen;
	public GameObject loadingScreen;
	/// <summary>
	/// The pending command. "waiting_for_message" means idle. Message overwrites it, and each
	/// handled case in Update sets it back to idle so the command runs only once. A string that
	/// matches no case stays here and simply matches nothing each frame.
	/// </summary>
	private string state;
	public GameObject pingCheck;
	/// <summary>
	/// Holds the PingCheck instance. Start checks for it by name, so analytics init, login and
	/// LoadScript happen only while no "PingCheck(Clone)" exists.
	/// </summary>
	private object pingObject;
	public GameObject button3;
	public GameObject button4;
	public GameObject button5;
	/// <summary>
	/// Each element needs a TextMesh component. The skirmish toggle writes "on" or "off" into every
	/// one of them.
	/// </summary>
	public GameObject[] skirmbuttonArray;
	/// <summary>
	/// Set by Awake only in non-Amazon builds.
	/// </summary>
	PlayStore storeComponentDroid;
	public GameObject storeDroid;
	public GameObject iabManager;
	public GameObject iabListener;
	/// <summary>
	/// Set by Awake only in Amazon builds.
	/// </summary>
	AmazonStore storeComponentAmazon;
	public GameObject storeAmazon;
	public GameObject amaManager;
	public GameObject amaListener;
	private GameObject currentScreen;
	/// <summary>
	/// Screen slots sit 20 units apart on the x axis, from 0 to 380. Escape compares the float x
	/// position for exact equality with these ints, so menuPosition must only ever be moved to one
	/// of these values. For example, x = 60 is read as the mine preview and makes Escape send
	/// "mineprevbacktouched".
	/// </summary>
	private int chooseScreenPos = 0;
	private int levelselectScreenPos = 20;
	private int scoreboardScreenPos = 40;
	private int mineprevScreenPos = 60;
	private int bridgeprevScreenPos = 80;
	private int crossprevScreenPos = 100;
	private int harbprevScreenPos = 120;
	private int sharkScreenPos = 140;
	/// <summary>
	/// The two control pages (160, 180) and the four stand control pages (220 to 280) are not in
	/// the Escape chain, so Escape does nothing while one of them is shown.
	/// </summary>
	private int controlScreenPos1 = 160;
	private int controlScreenPos2 = 180;
	private int endScreenPos = 200;
	private int controlScreenStandPos1 = 220;
	private int controlScreenStandPos2 = 240;
	private int controlScreenStandPos3 = 260;
	private int controlScreenStandPos4 = 280;
	private int upgradeScreenPos = 300;
	private int iapScreenPos = 320;
	private int coinScreenPos = 340;
	private int freeLevelScreenPos = 360;
	private int tapjoyPos = 380;
	private string lastMessage;
	public GameObject tipMsg;
	/// <summary>
	/// Set and cleared together with isShowingTip by ShowTip and the timeout in Update.
	/// </summary>
	private bool isTipMsg = false;
	/// <summary>
	/// While true, Update counts tipTimeOut down and lowers the tip once it reaches zero.
	/// </summary>
	private bool isShowingTip = false;
	public TextMesh tipTopLineText;
	public TextMesh tipBotLineText;
	public TextMesh coinText;
	public TextMesh defLevelText;
	public TextMesh canLevelText;
	public TextMesh rofLevelText;
	public TextMesh radLevelText;
	public TextMesh defCostText;
	public TextMesh canCostText;
	public TextMesh rofCostText;
	public TextMesh radCostText;
	public TextMesh healthCostText;
	public TextMesh ammoCostText;
	public TextMesh mortCostText;
	public TextMesh zoomCostText;
	public TextMesh healthQtyText;
	public TextMesh ammoQtyText;
	public TextMesh mortQtyText;
	public TextMesh zoomText;
	public TextMesh _100CoinsText;
	public TextMesh _300CoinsText;
	public TextMesh _800CoinsText;
	public TextMesh _2000CoinsText;
	/// <summary>
	/// Counted in frames, not seconds. ShowTip sets it to 300 and Update subtracts 1 per frame, so
	/// at the 60 fps target set in Awake a tip stays up for about 5 seconds.
	/// </summary>
	private float tipTimeOut;
	private string userID;
	public TextMesh removeAdsTM;
	public TextMesh tripleRewardsTM;
	public TextMesh unlockLevelsTM;
	public TextMesh ultraPackTM;
	public TextMesh mineWaveText;
	public TextMesh crossWaveText;
	public TextMesh harbWaveText;
	public TextMesh valleyWaveText;
	public TextMesh sharkWaveText;
	public TextMesh mineFreeWaveText;
	public TextMesh crossFreeWaveText;
	public TextMesh harbFreeWaveText;
	/// <summary>
	/// Shared by every analytics event. Callers must Clear it after Analyse, or the next Add of
	/// "type" throws ArgumentException for a duplicate key.
	/// </summary>
	Dictionary<string, string> customAttributes = new Dictionary<string, string>();
	/// <summary>
	/// Filled with device and group details only for the login call in Start, and cleared right
	/// after it.
	/// </summary>
	Dictionary<string, string> loginAttributes = new Dictionary<string, string>();
	/// <summary>
	/// Passes one event's attributes to Pingflux.UserRecord, then asks Pingflux to upload and flush
	/// right away, so each event is pushed as it happens. The caller still owns the dictionary and
	/// clears it afterwards.
	/// </summary>
	public virtual void Analyse(Dictionary<string, string> dict){
		Pingflux.UserRecord(dict);
		Pingflux.Upload();
		Pingflux.FlushBuffer();
	}
	public virtual void Awake(){
		// Global.OnAwake runs first, before any Global value below is read or set.
		Global.OnAwake();
		// In a paid build, ads are marked removed both in Global and in PlayerPrefs, because later
		// checks read the PlayerPrefs key.
		if(this.paid){
			Global.isPaid = true;
			PlayerPrefs.SetInt("removeads",1);
		}
		// Every frame-count timer in this class, such as tipTimeOut, assumes this rate.
		Application.targetFrameRate = 60;
		this.state = "waiting_for_message";
		// Reuses a MenuStore instance that is already in the scene, found by its clone name, and
		// creates one only when none exists. That keeps a single instance even when the menu scene
		// is loaded again.
		if(!GameObject.Find("MenuStore(Clone)")){
			this.menuStore = (MenuStore)Instantiate(screenStore, this.transform.position, this.transform.rotation);
		} else {
			this.menuStore = GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore)) as MenuStore;
		}
		// Hidden on entry and turned back on only by the play*touched cases just before a level
		// loads.
		this.loadingScreen.SetActiveRecursively(false);
		// Each build initializes ChartBoost with its own id and signature pair. Start caches and
		// shows ads after this.
		if(!amazon){
			ChartBoostAndroid.init("CHARTBOOST_ANDROID_APP_ID","CHARTBOOST_ANDROID_APP_SIGNATURE");
		} else {
			ChartBoostAndroid.init("CHARTBOOST_AMAZON_APP_ID","CHARTBOOST_AMAZON_APP_SIGNATURE");
		}
		// Instantiates the store prefab plus its manager and listener prefabs, and keeps only the
		// store's component for later calls. The PlayStore or AmazonStore component must be on the
		// store prefab's root object.
		if(!amazon){
			GameObject droidStoreCopy;
			droidStoreCopy = (GameObject)Instantiate(this.storeDroid, this.transform.position, this.transform.rotation);
			Instantiate(this.iabManager, this.transform.position, this.transform.rotation);
			Instantiate(this.iabListener, this.transform.position, this.transform.rotation);
			this.storeComponentDroid = droidStoreCopy.GetComponent(typeof(PlayStore)) as PlayStore;
		} else {
			GameObject amazonStoreCopy;
			amazonStoreCopy = (GameObject)Instantiate(this.storeAmazon, this.transform.position, this.transform.rotation);
			Instantiate(this.amaManager, this.transform.position, this.transform.rotation);
			Instantiate(this.amaListener, this.transform.position, this.transform.rotation);
			this.storeComponentAmazon = amazonStoreCopy.GetComponent(typeof(AmazonStore)) as AmazonStore;
		}
		// GetInt returns 0 for a missing key. A nonzero balance is copied into Global and shown. A
		// balance of zero is written back so the key exists. Update reloads Global from this key
		// every frame anyway.
		int savedCoins;
		savedCoins = PlayerPrefs.GetInt("cannonCoins");
		if(savedCoins != 0){
			Global.player_cannon_coins = savedCoins;
			this.coinText.text = Global.player_cannon_coins.ToString();
		} else {
			PlayerPrefs.SetInt("cannonCoins",0);
		}
		// Parks the tip panel at y = 6, its hidden position. ShowTip raises it to y = 4 and the
		// timeout in Update puts it back at 6.
		float tipDownPos;
		tipDownPos = 6;
		this.tipMsg.transform.position = new Vector3(this.tipMsg.transform.position.x,
							tipDownPos,
							this.tipMsg.transform.position.z);
	}
	/// <summary>
	/// Fetches the A/B setup text for the current group and hands it to Global.SetVars. Only groups
	/// 1 and 2 get a request. Start sets the group before it waits on this coroutine.
	/// </summary>
	public virtual IEnumerator LoadScript(){
		WWW www;
		www = null;
		if(Global.userGroup == 1){
			www = new WWW("https://distribution.example/cannondefense/asetup.txt");
			Debug.Log("Group A");
		} else if(Global.userGroup == 2){
			www = new WWW("https://distribution.example/cannondefense/bsetup.txt");
			Debug.Log("Group B");
		}
		// Suspends the coroutine until the download completes, so Start, which yields on this
		// coroutine, resumes only after the vars are applied.
		yield return www;
		// Empty text, which includes a download that returned nothing, leaves Global's values
		// unchanged. It is logged as an ABloadFailed event with the group reported as "default".
		if(www.text.Length > 0){
			Global.SetVars(www.text);
		} else {
			this.customAttributes.Add("type","ABloadFailed");
			this.customAttributes.Add("UserGroup","default");
			Analyse(customAttributes);
			this.customAttributes.Clear();
		}
	}
	/// <summary>
	/// Sets each of the four product labels to "Purchased" when the active store reports the
	/// product as owned, and to its offer text otherwise. Start calls it once and Update calls it
	/// every frame, so a purchase completed later by the store shows up on the next frame.
	/// </summary>
	public virtual void UpdateIAP(){
		if(!amazon){
			if(this.storeComponentDroid.CheckForOwned("removeads")){
				this.removeAdsTM.text = "Purchased";
			} else {
				this.removeAdsTM.text = "Remove Ads";
			}
			if(this.storeComponentDroid.CheckForOwned("triplegains")){
				this.tripleRewardsTM.text = "Purchased";
			} else {
				this.tripleRewardsTM.text = "Triple Rewards";
			}
			if(this.storeComponentDroid.CheckForOwned("extralevels")){
				this.unlockLevelsTM.text = "Purchased";
			} else {
				this.unlockLevelsTM.text = "unlock extra levels";
			}
			if(this.storeComponentDroid.CheckForOwned("megapack")){
				this.ultraPackTM.text = "Purchased";
			} else {
				this.ultraPackTM.text = "mega pack";
			}
		} else {
			if(this.storeComponentAmazon.CheckForOwned("removeads")){
				this.removeAdsTM.text = "Purchased";
			} else {
				this.removeAdsTM.text = "Remove Ads";
			}
			if(this.storeComponentAmazon.CheckForOwned("triplegains")){
				this.tripleRewardsTM.text = "Purchased";
			} else {
				this.tripleRewardsTM.text = "Triple Rewards";
			}
			if(this.storeComponentAmazon.CheckForOwned("extralevels")){
				this.unlockLevelsTM.text = "Purchased";
			} else {
				this.unlockLevelsTM.text = "unlock extra levels";
			}
			if(this.storeComponentAmazon.CheckForOwned("megapack")){
				this.ultraPackTM.text = "Purchased";
			} else {
				this.ultraPackTM.text = "mega pack";
			}
		}
	}
	/// <summary>
	/// A coroutine because it waits for LoadScript. It does one-time analytics setup, fills every
	/// label, picks the opening screen from menuStore, and then decides on the nag or ammo popup
	/// and ads.
	/// </summary>
	public virtual IEnumerator Start(){
		// Used as the analytics user id passed to Pingflux.Init.
		this.userID = SystemInfo.deviceUniqueIdentifier.ToString();
		// A surviving PingCheck object means analytics were set up earlier in this run. In that
		// case the whole block, including login and LoadScript, is skipped.
		if(GameObject.Find("PingCheck(Clone)")){
			Debug.Log("dont init pingflux again");
			this.pingObject = GameObject.Find("PingCheck(Clone)");
		} else {
			this.pingObject = (GameObject)Instantiate(this.pingCheck, this.transform.position, this.transform.rotation);
			// Keeps the PingCheck object alive across Application.LoadLevel, so the name check
			// above finds it when the menu scene is loaded again.
			DontDestroyOnLoad(this.pingObject as Object);
			Pingflux.Init(userID);
			Pingflux.Ping();
			// "NewUser" is 1 after the first launch. The first launch logs in with true plus
			// device details and picks an A/B group. Later launches log in with false and restore
			// the saved group (Awake has made the store by now).
			if(PlayerPrefs.GetInt("NewUser") != 1){
				// The "Build" attribute tells the three build types apart: paid Android, free
				// Android or Amazon.
				if(!amazon){
					if(this.paid){
						this.loginAttributes.Add("Build", "AndroidPaid");
					} else {
						this.loginAttributes.Add("Build", "Android");
					}
				} else {
					this.loginAttributes.Add("Build", "Amazon");
				}
				this.loginAttributes.Add("OS", SystemInfo.operatingSystem.ToString());
				this.loginAttributes.Add("ProcessorType", SystemInfo.processorType.ToString());
				this.loginAttributes.Add("GraphicsName", SystemInfo.graphicsDeviceName.ToString());
				this.loginAttributes.Add("GraphicsID", SystemInfo.graphicsDeviceID.ToString());
				this.loginAttributes.Add("GraphicsVersion", SystemInfo.graphicsDeviceVersion.ToString());
				this.loginAttributes.Add("GraphicsMemory", SystemInfo.graphicsMemorySize.ToString());
				PlayerPrefs.SetInt("NewUser", 1);
				// Random.Range with ints excludes the upper bound, giving 0 to 999. Values 0 to
				// 499 go to group A and 500 to 999 to group B, a 50/50 split that is saved so
				// later launches keep the same group.
				if(Random.Range(0,1000) < 500){
					PlayerPrefs.SetInt("UserGroup", 1);
					Global.userGroup = 1;
					this.loginAttributes.Add("UserGroup", "A");
					Pingflux.UserLogin(true, this.loginAttributes);
					this.loginAttributes.Clear();
				} else {
					PlayerPrefs.SetInt("UserGroup", 2);
					Global.userGroup = 2;
					this.loginAttributes.Add("UserGroup", "B");
					Pingflux.UserLogin(true, this.loginAttributes);
					this.loginAttributes.Clear();
				}
			} else if(GameObject.Find("MenuStore(Clone)")){
				if(PlayerPrefs.GetInt("UserGroup") == 1){
					Global.userGroup = 1;
					this.loginAttributes.Add("UserGroup", "A");
					Pingflux.UserLogin(false, this.loginAttributes);
					this.loginAttributes.Clear();
				} else if(PlayerPrefs.GetInt("UserGroup") == 2){
					Global.userGroup = 2;
					this.loginAttributes.Add("UserGroup", "B");
					Pingflux.UserLogin(false, this.loginAttributes);
					this.loginAttributes.Clear();
				}
			} else if(PlayerPrefs.GetInt("UserGroup") == 1){
				Global.userGroup = 1;
			} else if(PlayerPrefs.GetInt("UserGroup") == 2){
				Global.userGroup = 2;
			}
			// Waits until the setup text has been applied to Global, so the cost labels filled
			// below show the downloaded values.
			yield return StartCoroutine(LoadScript());
		}
		// A one-time block per install: it is skipped once "toot" holds 432, which is written at
		// its end. Inside it, each listed unlock key that equals 1 awards 15 Tapjoy points.
		if(PlayerPrefs.GetInt("toot") != 432){
			if(PlayerPrefs.GetInt("valunlockc") == 1){
				TapjoyAndroid.awardTapPoints(15);
				PlayerPrefs.SetInt("valunlockc", 12);
			}
			if(PlayerPrefs.GetInt("valunlocku") == 1){
				TapjoyAndroid.awardTapPoints(15);
				PlayerPrefs.SetInt("valunlockc", 13);
			}
			if(PlayerPrefs.GetInt("harbunlockc") == 1){
				TapjoyAndroid.awardTapPoints(15);
				PlayerPrefs.SetInt("valunlockc", 14);
			}
			if(PlayerPrefs.GetInt("harbunlocku") == 1){
				TapjoyAndroid.awardTapPoints(15);
				PlayerPrefs.SetInt("valunlockc", 15);
			}
			if(PlayerPrefs.GetInt("skirmunlock") == 1){
				TapjoyAndroid.awardTapPoints(15);
				PlayerPrefs.SetInt("skirmunlock", 16);
			}
			PlayerPrefs.SetInt("toot", 432);
		}
		// Fills the upgrade screen from Global, including the product labels, level numbers,
		// next-level costs and consumable counts.
		this.UpdateIAP();
		this.defLevelText.text = Global.player_defence_reduction_level.ToString();
		this.canLevelText.text = Global.player_cannon_damage_level.ToString();
		this.rofLevelText.text = Global.player_rof_level.ToString();
		this.radLevelText.text = Global.player_explosion_radius_level.ToString();
		// Level n (0 to 3) shows the cost of level n + 1, and level 4 shows "MAX". For example,
		// level 2 shows defence_level_cost_three. Any other value leaves the label as it is in the
		// scene. The three switches after this one follow the same rule for their upgrades.
		switch(Global.player_defence_reduction_level ){
			case 0:
				this.defCostText.text = "Cost: " + Global.defence_level_cost_one;
			break;
			case 1:
				this.defCostText.text = "Cost: " + Global.defence_level_cost_two;
			break;
			case 2:
				this.defCostText.text = "Cost: " + Global.defence_level_cost_three;
			break;
			case 3:
				this.defCostText.text = "Cost: " + Global.defence_level_cost_four;
			break;
			case 4:
				this.defCostText.text = "MAX";
			break;
			}
		switch(Global.player_cannon_damage_level ){
			case 0:
				this.canCostText.text = "Cost: " + Global.cannon_level_cost_one;
			break;
			case 1:
				this.canCostText.text = "Cost: " + Global.cannon_level_cost_two;
			break;
			case 2:
				this.canCostText.text = "Cost: " + Global.cannon_level_cost_three;
			break;
			case 3:
				this.canCostText.text = "Cost: " + Global.cannon_level_cost_four;
			break;
			case 4:
				this.canCostText.text = "MAX";
			break;
			}
		switch(Global.player_rof_level ){
			case 0:
				this.rofCostText.text = "Cost: " + Global.rof_level_cost_one;
			break;
			case 1:
				this.rofCostText.text = "Cost: " + Global.rof_level_cost_two;
			break;
			case 2:
				this.rofCostText.text = "Cost: " + Global.rof_level_cost_three;
			break;
			case 3:
				this.rofCostText.text = "Cost: " + Global.rof_level_cost_four;
			break;
			case 4:
				this.rofCostText.text = "MAX";
			break;
			}
		switch(Global.player_explosion_radius_level ){
			case 0:
				this.radCostText.text = "Cost: " + Global.exprad_level_cost_one;
			break;
			case 1:
				this.radCostText.text = "Cost: " + Global.exprad_level_cost_two;
			break;
			case 2:
				this.radCostText.text = "Cost: " + Global.exprad_level_cost_three;
			break;
			case 3:
				this.radCostText.text = "Cost: " + Global.exprad_level_cost_four;
			break;
			case 4:
				this.radCostText.text = "MAX";
			break;
			}
		// Consumables have one flat price each and no level cap, so their labels need no switch.
		this.healthCostText.text = "Cost: " + Global.healthpack_cost;
		this.ammoCostText.text = "Cost: " + Global.ammo_cost;
		this.mortCostText.text = "Cost: " + Global.mortar_cost;
		this.zoomCostText.text = "Cost: " + Global.zoom_cost;
		this.healthQtyText.text = "Qty: " + Global.player_health_pack_amount;
		this.ammoQtyText.text = "Qty: " + Global.player_ammo_amount;
		this.mortQtyText.text = "Qty: " + Global.player_mortar_amount;
		// Zoom is a one-time unlock, so its label only shows "locked" for 0 or "unlocked" for
		// anything else.
		if(Global.player_zoom_unlock == 0){
			this.zoomText.text = "locked";
		} else {
			this.zoomText.text = "unlocked";
		}
		// Shows the saved wave count for each level. The free-level screen reuses the same keys
		// for mine, cross and harbour, so each pair of labels always agrees.
		this.mineWaveText.text = PlayerPrefs.GetInt("contmine").ToString();
		this.crossWaveText.text = PlayerPrefs.GetInt("contchina").ToString();
		this.harbWaveText.text = PlayerPrefs.GetInt("contharbour").ToString();
		this.valleyWaveText.text = PlayerPrefs.GetInt("contvalley").ToString();
		this.sharkWaveText.text = PlayerPrefs.GetInt("contshark").ToString();
		this.mineFreeWaveText.text = PlayerPrefs.GetInt("contmine").ToString();
		this.crossFreeWaveText.text = PlayerPrefs.GetInt("contchina").ToString();
		this.harbFreeWaveText.text = PlayerPrefs.GetInt("contharbour").ToString();
		// The opening screen comes from menuStore. Values 1 to 9 map to screen positions, and any
		// other value leaves menuPosition where the scene put it.
		int startScreen;
		startScreen = this.menuStore.GetScreen();
		switch(startScreen){
			case 1:
				this.menuPosition.transform.position = new Vector3(this.chooseScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 2:
				// Screen 2 is the level list. Owners of "extralevels" get the full list and
				// everyone else gets the free-level screen. The team and back handlers in Update
				// use the same rule.
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
			break;
			case 3:
				this.menuPosition.transform.position = new Vector3(this.mineprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 4:
				this.menuPosition.transform.position = new Vector3(this.bridgeprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 5:
				this.menuPosition.transform.position = new Vector3(this.crossprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 6:
				this.menuPosition.transform.position = new Vector3(this.harbprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 7:
				this.menuPosition.transform.position = new Vector3(this.sharkScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 8:
				this.menuPosition.transform.position = new Vector3(this.endScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			case 9:
				this.menuPosition.transform.position = new Vector3(this.iapScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
			break;
			}
		this.button3.SetActiveRecursively(true);
		this.button4.SetActiveRecursively(true);
		this.button5.SetActiveRecursively(true);
		// Each menu load starts in normal mode with skirmish off. The skirmish button labels are
		// not reset here.
		PlayerPrefs.SetInt("gamemode", 0);
		// Logs the saved coin balance once per menu load.
		this.customAttributes.Add("type","CoinCount");
		this.customAttributes.Add("TotalCoins",PlayerPrefs.GetInt("cannonCoins").ToString());
		Analyse(this.customAttributes);
		this.customAttributes.Clear();
		// Until "ShowNag" is 2, the nag screen appears the first time the saved balance covers the
		// first defence upgrade, and then the key is set to 2 so it never shows again. After that,
		// the ammo popup appears on each menu load while saved ammo is between 1 and 999. For
		// example, 500 shows the popup and both 0 and 1000 do not.
		if(PlayerPrefs.GetInt("ShowNag") != 2){
			if(PlayerPrefs.GetInt("cannonCoins") >= Global.defence_level_cost_one){
				this.nagScreen.SetActiveRecursively(true);
				PlayerPrefs.SetInt("ShowNag",2);
			}
		} else if(PlayerPrefs.GetInt("ammoamount") < 1000 && PlayerPrefs.GetInt("ammoamount") > 0){
			this.ammoScreen.SetActiveRecursively(true);
		}
		// Free builds try to show an interstitial on every menu load. WaitToShowInterstitial still
		// checks the "removeads" key.
		if(!this.paid){
			this.WaitToShowInterstitial();
		}
		// Pre-loads the more-apps page and an interstitial for later, but only while ads have not
		// been removed.
		if(PlayerPrefs.GetInt("removeads") != 1){
			ChartBoostAndroid.cacheMoreApps();
			ChartBoostAndroid.cacheInterstitial(null);
		}
	}
	/// <summary>
	/// Shows a ChartBoost interstitial immediately, with no delay, unless "removeads" is 1 in
	/// PlayerPrefs.
	/// </summary>
	public virtual void WaitToShowInterstitial(){
		if(PlayerPrefs.GetInt("removeads") != 1){
			ChartBoostAndroid.showInterstitial(null);
			Debug.Log("show android interstitial");
		}
	}
	/// <summary>
	/// The only way a command enters the state machine. Nothing runs here. The next Update acts on
	/// the stored string, and a second call in the same frame overwrites the first.
	/// </summary>
	public virtual void Message(string msg){
		this.lastMessage = msg;
		this.state = msg;
	}
	public virtual void Update(){
		// The PlayerPrefs key is the source of truth for coins. Any coin change that is not saved
		// there is lost on the next frame, while coins saved there by other code appear without
		// further calls.
		Global.player_cannon_coins = PlayerPrefs.GetInt("cannonCoins");
		this.coinText.text = Global.player_cannon_coins.ToString();
		this.UpdateIAP();
		// Counts down one per frame while a tip is shown. At zero it lowers the panel to y = 6 and
		// clears both tip flags.
		if(this.isShowingTip){
			this.tipTimeOut -= 1;
			if(this.tipTimeOut <= 0){
				int tipDownPos;
				tipDownPos = 6;
				this.tipMsg.transform.position = new Vector3(this.tipMsg.transform.position.x,
						tipDownPos,
						this.tipMsg.transform.position.z);
				this.isShowingTip = false;
				this.isTipMsg = false;
			}
		}
		// Turns the hardware back key into the same command the screen's back button would send,
		// found from menuPosition's x. The switch below handles it in the same frame. On the first
		// screen it quits. The scoreboard and all five previews share "mineprevbacktouched", and
		// the free-level screen reuses "levelselectbacktouched".
		if(Input.GetKeyDown(KeyCode.Escape)){
			float pos;
			pos = this.menuPosition.transform.position.x;
			if(pos == chooseScreenPos){
				Application.Quit();
			} else if(pos == levelselectScreenPos){
				Message("levelselectbacktouched");
			} else if(pos == mineprevScreenPos || pos == bridgeprevScreenPos
					|| pos == crossprevScreenPos || pos == harbprevScreenPos
					|| pos == sharkScreenPos || pos == scoreboardScreenPos){
				Message("mineprevbacktouched");
				} else if(pos == endScreenPos){
					Message("endgamebacktouched");
				} else if(pos == upgradeScreenPos){
					Message("upgradebacktouched");
				} else if(pos == iapScreenPos){
					Message("iapbacktouched");
				} else if(pos == coinScreenPos){
					Message("coinbacktouched");
				} else if(pos == freeLevelScreenPos){
					Message("levelselectbacktouched");
					} else if(pos == tapjoyPos){
						Message("tapbacktouched");
					}
		}
		// Case labels must match the command strings exactly, including their spelling. The idle
		// state returns early, and every other handled case sets state back to idle so it runs
		// once.
		switch(this.state){
			case "waiting_for_message":
				return;
			case "moreappstouched":
				ChartBoostAndroid.showMoreApps();
				this.state = "waiting_for_message";
				break;
			// Resetting a level's saved wave count to 0 also updates the labels that show it. The
			// mine, cross and harbour counts appear on both level screens, so both labels are
			// refreshed.
			case "resetmineouched":
				PlayerPrefs.SetInt("contmine", 0);
				this.mineWaveText.text = PlayerPrefs.GetInt("contmine").ToString();
				this.mineFreeWaveText.text = PlayerPrefs.GetInt("contmine").ToString();
				this.state = "waiting_for_message";
				break;
			case "resetcrossouched":
				PlayerPrefs.SetInt("contchina", 0);
				this.crossWaveText.text = PlayerPrefs.GetInt("contchina").ToString();
				this.crossFreeWaveText.text = PlayerPrefs.GetInt("contchina").ToString();
				this.state = "waiting_for_message";
				break;
			// The bridge level stores its count under "contvalley" and has only one label.
			case "resetbridgetouched":
				PlayerPrefs.SetInt("contvalley", 0);
				this.valleyWaveText.text = PlayerPrefs.GetInt("contvalley").ToString();
				this.state = "waiting_for_message";
				break;
			case "resetharbourtouched":
				PlayerPrefs.SetInt("contharbour", 0);
				this.harbWaveText.text = PlayerPrefs.GetInt("contharbour").ToString();
				this.harbFreeWaveText.text = PlayerPrefs.GetInt("contharbour").ToString();
				this.state = "waiting_for_message";
				break;
			// The shark count has a single label, like the bridge.
			case "resetsharktouched":
				PlayerPrefs.SetInt("contshark", 0);
				this.sharkWaveText.text = PlayerPrefs.GetInt("contshark").ToString();
				this.state = "waiting_for_message";
				break;
			// Tapjoy is reached from the shop and returns to the shop screen.
			case "tapjoymenutouched":
				this.menuPosition.transform.position = new Vector3(this.tapjoyPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "tapbacktouched":
				this.menuPosition.transform.position = new Vector3(this.iapScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			// Saves the chosen team, then moves to the full or free level list depending on the
			// "extralevels" PlayerPrefs key rather than on the store's ownership check. The choice
			// is logged as a TeamSelect event.
			case "confedflagtouched":
				PlayerPrefs.SetString("team","confederate");
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							this.customAttributes.Add("type","TeamSelect");
							this.customAttributes.Add("TeamChosen","Confederate");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							break;
			// The same flow as the confederate flag, saving "union" instead.
			case "unionflagtouched":
				PlayerPrefs.SetString("team","union");
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							this.customAttributes.Add("type","TeamSelect");
							this.customAttributes.Add("TeamChosen","Union");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							break;
			// Opens the first of two control pages. "nextcontroltouched" moves to the second page
			// and "backcontroltouched" returns to the first screen.
			case "viewcontrolstouched":
				this.menuPosition.transform.position = new Vector3(this.controlScreenPos1,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","ControlScreenOne");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			// Opens the first of four stand control pages. The "nextcontroltoucheds1" to "s3"
			// commands step through 240, 260 and 280, and "backcontroltoucheds" returns to the
			// first screen.
			case "viewcontrolsstandtouched":
				this.menuPosition.transform.position = new Vector3(this.controlScreenStandPos1,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","ControlScreenTwo");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "exitTouched":
				Application.Quit();
			break;
			// Level buttons open preview screens, not levels. Button one opens mine, two opens
			// cross keys, three opens harbour, four opens bridge and five opens the fort (shark)
			// preview. Each is logged under its own screen name.
			case "levelonetouched":
				this.menuPosition.transform.position = new Vector3(this.mineprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","MinePreview");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "leveltwotouched":
				this.menuPosition.transform.position = new Vector3(this.crossprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","CrossKeysPreview");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "levelthreetouched":
				this.menuPosition.transform.position = new Vector3(this.harbprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","HarbourPreview");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "levelfourtouched":
				this.menuPosition.transform.position = new Vector3(this.bridgeprevScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","BridgePreview");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "levelfivetouched":
				this.menuPosition.transform.position = new Vector3(this.sharkScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","FortPreview");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			// The scoreboard's back button and the Escape key both lead back to the level list.
			case "viewscorestouched":
				this.menuPosition.transform.position = new Vector3(this.scoreboardScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","ScoreBoard");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "levelselectbacktouched":
				this.menuPosition.transform.position = new Vector3(this.chooseScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "cannonupgradestouched":
				this.menuPosition.transform.position = new Vector3(this.upgradeScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","Upgrades");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			// Works only when "skirmunlock" is exactly 1. It flips "gamemode" between 0 and 1 and
			// writes "on" or "off" into every skirmish label. Start resets gamemode to 0 on each
			// menu load.
			case "skirmtoggletouched":
				if(PlayerPrefs.GetInt("skirmunlock") == 1){
					if(PlayerPrefs.GetInt("gamemode") == 0){
						foreach(GameObject skirmButton in this.skirmbuttonArray){
							((TextMesh)skirmButton.GetComponent(typeof(TextMesh))).text = "on";
						}
						PlayerPrefs.SetInt("gamemode", 1);
					} else if(PlayerPrefs.GetInt("gamemode") == 1){
						foreach(GameObject skirmButton in this.skirmbuttonArray){
							((TextMesh)skirmButton.GetComponent(typeof(TextMesh))).text = "off";
						}
						PlayerPrefs.SetInt("gamemode", 0);
					}
				}
							this.state = "waiting_for_message";
							break;
			// Tapping a locked level sends the player to the in-app purchase screen. That path is
			// logged as a separate screen name from the shop button.
			case "lockedlevelstouched":
				this.menuPosition.transform.position = new Vector3(this.iapScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","IAPviaLocked");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			case "scoreboardbacktouched":
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							break;
			// Both Game Center views are opened by the binding, and the menu stays on its current
			// screen.
			case "leaderboardstouched":
				GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
				this.state = "waiting_for_message";
			break;
			case "acheivementstouched":
				GameCenterBinding.showAchievements();
				this.state = "waiting_for_message";
			break;
			// Logs the start, shows the loading screen, and saves the level key that the loaded
			// scene can read. Then it loads build scene 1. The other play cases follow the same
			// order with their own key and scene: valley is 2, china is 3, harbour is 4 and shark
			// is 5.
			case "playminetouched":
				this.customAttributes.Add("type","LevelStart");
				this.customAttributes.Add("Level","Mine");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.loadingScreen.SetActiveRecursively(true);
				PlayerPrefs.SetString("level","mine");
				Application.LoadLevel(1);
				this.state = "waiting_for_message";
			break;
			case "mineprevbacktouched":
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							break;
			case "playbridgetouched":
				this.customAttributes.Add("type","LevelStart");
				this.customAttributes.Add("Level","Bridge");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.loadingScreen.SetActiveRecursively(true);
				PlayerPrefs.SetString("level","valley");
				Application.LoadLevel(2);
				this.state = "waiting_for_message";
			break;
			// Unlike the other previews, the bridge and shark back buttons always go to the full
			// level list, whatever "extralevels" holds.
			case "bridgeprevbacktouched":
				this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				break;
			case "playcrosstouched":
				this.customAttributes.Add("type","LevelStart");
				this.customAttributes.Add("Level","CrossKeys");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.loadingScreen.SetActiveRecursively(true);
				PlayerPrefs.SetString("level","china");
				Application.LoadLevel(3);
				this.state = "waiting_for_message";
			break;
			case "crossprevbacktouched":
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							break;
			case "playharbtouched":
				this.customAttributes.Add("type","LevelStart");
				this.customAttributes.Add("Level","Harbour");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.loadingScreen.SetActiveRecursively(true);
				PlayerPrefs.SetString("level","harbour");
				Application.LoadLevel(4);
				this.state = "waiting_for_message";
			break;
			case "harbprevbacktouched":
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							break;
			case "playsharktouched":
				this.customAttributes.Add("type","LevelStart");
				this.customAttributes.Add("Level","Fort");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.loadingScreen.SetActiveRecursively(true);
				PlayerPrefs.SetString("level","shark");
				Application.LoadLevel(5);
				this.state = "waiting_for_message";
			break;
			case "sharkprevbacktouched":
				this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "nextcontroltouched":
				this.menuPosition.transform.position = new Vector3(this.controlScreenPos2,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "backcontroltouched":
				this.menuPosition.transform.position = new Vector3(this.chooseScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "nextcontroltoucheds1":
				this.menuPosition.transform.position = new Vector3(this.controlScreenStandPos2,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "nextcontroltoucheds2":
				this.menuPosition.transform.position = new Vector3(this.controlScreenStandPos3,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "nextcontroltoucheds3":
				this.menuPosition.transform.position = new Vector3(this.controlScreenStandPos4,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "backcontroltoucheds":
				this.menuPosition.transform.position = new Vector3(this.chooseScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			// Dismisses the nag popup and leaves the current screen in place.
			case "latertouched":
				this.nagScreen.SetActiveRecursively(false);
				this.state = "waiting_for_message";
			break;
			// Dismisses the nag popup and opens the upgrade screen.
			case "upgradenowtouched":
				this.menuPosition.transform.position = new Vector3(this.upgradeScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.nagScreen.SetActiveRecursively(false);
				this.state = "waiting_for_message";
			break;
			// Dismisses the low-ammo popup.
			case "laterammotouched":
				this.ammoScreen.SetActiveRecursively(false);
				this.state = "waiting_for_message";
			break;
			// Dismisses the low-ammo popup and opens the upgrade screen where ammo is sold.
			case "buyammotouched":
				this.menuPosition.transform.position = new Vector3(this.upgradeScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.ammoScreen.SetActiveRecursively(false);
				this.state = "waiting_for_message";
			break;
			case "shoptouched":
				this.menuPosition.transform.position = new Vector3(this.iapScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Screen","IAP");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
			break;
			// Returns to the full or free level list depending on the "extralevels" key.
			case "upgradebacktouched":
				if(PlayerPrefs.GetInt("extralevels") == 1){
					this.menuPosition.transform.position = new Vector3(this.levelselectScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				} else {
					this.menuPosition.transform.position = new Vector3(this.freeLevelScreenPos,
														this.menuPosition.transform.position.y,
														this.menuPosition.transform.position.z);
				}
							this.state = "waiting_for_message";
							break;
			// Shows the tip even when nothing can be bought. The current level is read from the
			// "deflevel" PlayerPrefs key, not from Global. For levels 0 to 3, a balance that
			// covers the next cost raises the level in both places, sets the active defence value
			// to that level's increment, deducts and saves the coins, and shows the following cost
			// or "MAX". For example, at level 1 with 500 coins and a cost_two of 300, the level
			// becomes 2, coins drop to 200 and the label shows cost_three.
			case "defredtouched":
				this.ShowTip("each level adds 25 percent damage",
						"reduction to your cannon");
				int deflev;
				deflev = PlayerPrefs.GetInt("deflevel");
				switch(deflev){
					case 0:
						if(Global.player_cannon_coins >= Global.defence_level_cost_one){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DefenceLevel-One");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("deflevel", 1);
							Global.player_defence_reduction_level = 1;
							Global.player_defence_current = Global.player_defence_inc_one;
							Global.player_cannon_coins -= Global.defence_level_cost_one;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.defCostText.text = "Cost: " + Global.defence_level_cost_two;
							// The first purchase of any level-1 upgrade reports "buy_upgrade" once
							// per install. The "firstupgrade" key is shared by all four upgrade
							// lines.
							if(PlayerPrefs.GetInt("firstupgrade") != 1){
								GameCenterBinding.reportAchievement("buy_upgrade",100);
								PlayerPrefs.SetInt("firstupgrade", 1);
							}
						}
					break;
					case 1:
						if(Global.player_cannon_coins >= Global.defence_level_cost_two){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DefenceLevel-Two");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("deflevel", 2);
							Global.player_defence_reduction_level = 2;
							Global.player_defence_current = Global.player_defence_inc_two;
							Global.player_cannon_coins -= Global.defence_level_cost_two;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.defCostText.text = "Cost: " + Global.defence_level_cost_three;
						}
					break;
					case 2:
						if(Global.player_cannon_coins >= Global.defence_level_cost_three){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DefenceLevel-Three");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("deflevel", 3);
							Global.player_defence_reduction_level = 3;
							Global.player_defence_current = Global.player_defence_inc_three;
							Global.player_cannon_coins -= Global.defence_level_cost_three;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.defCostText.text = "Cost: " + Global.defence_level_cost_four;
						}
					break;
					case 3:
						if(Global.player_cannon_coins >= Global.defence_level_cost_four){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DefenceLevel-Four");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("deflevel", 4);
							Global.player_defence_reduction_level = 4;
							Global.player_defence_current = Global.player_defence_inc_four;
							Global.player_cannon_coins -= Global.defence_level_cost_four;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.defCostText.text = "MAX";
							// Reaching level 4 on any line reports "max_upgrade" once, guarded by
							// the shared "maxupgrade" key.
							if(PlayerPrefs.GetInt("maxupgrade") != 1){
								GameCenterBinding.reportAchievement("max_upgrade",100);
								PlayerPrefs.SetInt("maxupgrade", 1);
							}
						}
					break;
					// Already at the maximum, so nothing is bought. The labels below are still
					// refreshed.
					case 4:
					break;
					}
				// Refreshes the level and coin labels whether or not a purchase happened.
				this.defLevelText.text = Global.player_defence_reduction_level.ToString();
				this.coinText.text = Global.player_cannon_coins.ToString();
							this.state = "waiting_for_message";
							break;
			// The same purchase flow as defence, using "canlevel", the cannon costs and the
			// explosion damage increments.
			case "candamtouched":
				this.ShowTip("each level adds 25 percent damage",
						"increase to your cannon");
				int canlev;
				canlev = PlayerPrefs.GetInt("canlevel");
				switch(canlev){
					case 0:
						if(Global.player_cannon_coins >= Global.cannon_level_cost_one){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DamageLevel-One");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("canlevel", 1);
							Global.player_cannon_damage_level = 1;
							Global.player_explosion_damage_current = Global.player_explosion_damage_inc_one;
							Global.player_cannon_coins -= Global.cannon_level_cost_one;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.canCostText.text = "Cost: " + Global.cannon_level_cost_two;
							if(PlayerPrefs.GetInt("firstupgrade") != 1){
								GameCenterBinding.reportAchievement("buy_upgrade",100);
								PlayerPrefs.SetInt("firstupgrade", 1);
							}
						}
					break;
					case 1:
						if(Global.player_cannon_coins >= Global.cannon_level_cost_two){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DamageLevel-Two");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("canlevel", 2);
							Global.player_cannon_damage_level = 2;
							Global.player_explosion_damage_current = Global.player_explosion_damage_inc_two;
							Global.player_cannon_coins -= Global.cannon_level_cost_two;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.canCostText.text = "Cost: " + Global.cannon_level_cost_three;
						}
					break;
					case 2:
						if(Global.player_cannon_coins >= Global.cannon_level_cost_three){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DamageLevel-Three");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("canlevel", 3);
							Global.player_cannon_damage_level = 3;
							Global.player_explosion_damage_current = Global.player_explosion_damage_inc_three;
							Global.player_cannon_coins -= Global.cannon_level_cost_three;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.canCostText.text = "Cost: " + Global.cannon_level_cost_four;
						}
					break;
					case 3:
						if(Global.player_cannon_coins >= Global.cannon_level_cost_four){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","DamageLevel-Four");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("canlevel", 4);
							Global.player_cannon_damage_level = 4;
							Global.player_explosion_damage_current = Global.player_explosion_damage_inc_four;
							Global.player_cannon_coins -= Global.cannon_level_cost_four;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.canCostText.text = "MAX";
							if(PlayerPrefs.GetInt("maxupgrade") != 1){
								GameCenterBinding.reportAchievement("max_upgrade",100);
								PlayerPrefs.SetInt("maxupgrade", 1);
							}
						}
					break;
					case 4:
					break;
					}
				this.canLevelText.text = Global.player_cannon_damage_level.ToString();
				this.coinText.text = Global.player_cannon_coins.ToString();
							this.state = "waiting_for_message";
							break;
			// The same purchase flow, using "roflevel", the rate-of-fire costs and the ROF
			// increments.
			case "roftouched":
				this.ShowTip("each level adds 25 percent increase",
						"in the rate of fire of your cannon");
				int roflev;
				roflev = PlayerPrefs.GetInt("roflevel");
				switch(roflev){
					case 0:
						if(Global.player_cannon_coins >= Global.rof_level_cost_one){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","ROFLevel-One");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("roflevel", 1);
							Global.player_rof_level = 1;
							Global.player_ROF_current = Global.player_ROF_inc_one;
							Global.player_cannon_coins -= Global.rof_level_cost_one;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.rofCostText.text = "Cost: " + Global.rof_level_cost_two;
							if(PlayerPrefs.GetInt("firstupgrade") != 1){
								GameCenterBinding.reportAchievement("buy_upgrade",100);
								PlayerPrefs.SetInt("firstupgrade", 1);
							}
						}
					break;
					case 1:
						if(Global.player_cannon_coins >= Global.rof_level_cost_two){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","ROFLevel-Two");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("roflevel", 2);
							Global.player_rof_level = 2;
							Global.player_ROF_current = Global.player_ROF_inc_two;
							Global.player_cannon_coins -= Global.rof_level_cost_two;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.rofCostText.text = "Cost: " + Global.rof_level_cost_three;
						}
					break;
					case 2:
						if(Global.player_cannon_coins >= Global.rof_level_cost_three){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","ROFLevel-Three");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("roflevel", 3);
							Global.player_rof_level = 3;
							Global.player_ROF_current = Global.player_ROF_inc_three;
							Global.player_cannon_coins -= Global.rof_level_cost_three;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.rofCostText.text = "Cost: " + Global.rof_level_cost_four;
						}
					break;
					case 3:
						if(Global.player_cannon_coins >= Global.rof_level_cost_four){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","ROFLevel-Four");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("roflevel", 4);
							Global.player_rof_level = 4;
							Global.player_ROF_current = Global.player_ROF_inc_four;
							Global.player_cannon_coins -= Global.rof_level_cost_four;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.rofCostText.text = "MAX";
							if(PlayerPrefs.GetInt("maxupgrade") != 1){
								GameCenterBinding.reportAchievement("max_upgrade",100);
								PlayerPrefs.SetInt("maxupgrade", 1);
							}
						}
					break;
					case 4:
					break;
					}
				this.rofLevelText.text = Global.player_rof_level.ToString();
				this.coinText.text = Global.player_cannon_coins.ToString();
							this.state = "waiting_for_message";
							break;
			// The same purchase flow, using "radlevel", the radius costs and the explosion radius
			// increments.
			case "expradiustouched":
				this.ShowTip("each level adds 25 percent increase",
						"in the radius of your explosions");
				int radlev;
				radlev = PlayerPrefs.GetInt("radlevel");
				switch(radlev){
					case 0:
						if(Global.player_cannon_coins >= Global.exprad_level_cost_one){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","RadiusLevel-One");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("radlevel", 1);
							Global.player_explosion_radius_level = 1;
							Global.player_explosion_radius_current = Global.player_explosion_radius_inc_one;
							Global.player_cannon_coins -= Global.exprad_level_cost_one;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.radCostText.text = "Cost: " + Global.exprad_level_cost_two;
							if(PlayerPrefs.GetInt("firstupgrade") != 1){
								GameCenterBinding.reportAchievement("buy_upgrade",100);
								PlayerPrefs.SetInt("firstupgrade", 1);
							}
						}
					break;
					case 1:
						if(Global.player_cannon_coins >= Global.exprad_level_cost_two){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","RadiusLevel-Two");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("radlevel", 2);
							Global.player_explosion_radius_level = 2;
							Global.player_explosion_radius_current = Global.player_explosion_radius_inc_two;
							Global.player_cannon_coins -= Global.exprad_level_cost_two;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.radCostText.text = "Cost: " + Global.exprad_level_cost_three;
						}
					break;
					case 2:
						if(Global.player_cannon_coins >= Global.exprad_level_cost_three){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","RadiusLevel-Three");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("radlevel", 3);
							Global.player_explosion_radius_level = 3;
							Global.player_explosion_radius_current = Global.player_explosion_radius_inc_three;
							Global.player_cannon_coins -= Global.exprad_level_cost_three;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.radCostText.text = "Cost: " + Global.exprad_level_cost_four;
						}
					break;
					case 3:
						if(Global.player_cannon_coins >= Global.exprad_level_cost_four){
							this.customAttributes.Add("type","UpgradeBought");
							this.customAttributes.Add("Upgrade","RadiusLevel-Four");
							Analyse(this.customAttributes);
							this.customAttributes.Clear();
							PlayerPrefs.SetInt("radlevel", 4);
							Global.player_explosion_radius_level = 4;
							Global.player_explosion_radius_current = Global.player_explosion_radius_inc_four;
							Global.player_cannon_coins -= Global.exprad_level_cost_four;
							PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
							this.radCostText.text = "MAX";
							if(PlayerPrefs.GetInt("maxupgrade") != 1){
								GameCenterBinding.reportAchievement("max_upgrade",100);
								PlayerPrefs.SetInt("maxupgrade", 1);
							}
						}
					break;
					case 4:
					break;
					}
				this.radLevelText.text = Global.player_explosion_radius_level.ToString();
				this.coinText.text = Global.player_cannon_coins.ToString();
							this.state = "waiting_for_message";
							break;
			// Buys one health pack per tap, with no cap, when the balance covers healthpack_cost.
			// The new count is saved under "healthpacks".
			case "healthtouched":
				this.ShowTip("Gives you health packs to use",
						"whilst in battle");
				if(Global.player_cannon_coins >= Global.healthpack_cost){
					this.customAttributes.Add("type","UpgradeBought");
					this.customAttributes.Add("Upgrade","HealthPack");
					Analyse(this.customAttributes);
					this.customAttributes.Clear();
					Global.player_health_pack_amount++;
					PlayerPrefs.SetInt("healthpacks", Global.player_health_pack_amount);
					Global.player_cannon_coins -= Global.healthpack_cost;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
					this.healthQtyText.text = "Qty: " + Global.player_health_pack_amount;
					this.coinText.text = Global.player_cannon_coins.ToString();
				}
							this.state = "waiting_for_message";
							break;
			// Each purchase adds 500 rounds and saves "ammoamount", the key Start reads for the
			// low-ammo popup. For example, 800 rounds becomes 1300, which is at or above 1000, so
			// the popup no longer appears.
			case "ammotouched":
				this.ShowTip("make sure you have a stead supply of ammo",
						"four your cannon");
				if(Global.player_cannon_coins >= Global.ammo_cost){
					this.customAttributes.Add("type","UpgradeBought");
					this.customAttributes.Add("Upgrade","Ammo");
					Analyse(this.customAttributes);
					this.customAttributes.Clear();
					Global.player_ammo_amount += 500;
					PlayerPrefs.SetInt("ammoamount", Global.player_ammo_amount);
					Global.player_cannon_coins -= Global.ammo_cost;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
					this.ammoQtyText.text = "Qty: " + Global.player_ammo_amount;
					this.coinText.text = Global.player_cannon_coins.ToString();
				}
							this.state = "waiting_for_message";
							break;
			// Buys one mortar per tap and saves the count under "mortaramount".
			case "mortartouched":
				this.ShowTip("powerful mortar support for when",
						"you run into trouble");
				if(Global.player_cannon_coins >= Global.mortar_cost){
					this.customAttributes.Add("type","UpgradeBought");
					this.customAttributes.Add("Upgrade","Mortar");
					Analyse(this.customAttributes);
					this.customAttributes.Clear();
					Global.player_mortar_amount++;
					PlayerPrefs.SetInt("mortaramount", Global.player_mortar_amount);
					Global.player_cannon_coins -= Global.mortar_cost;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
					this.mortQtyText.text = "Qty: " + Global.player_mortar_amount;
					this.coinText.text = Global.player_cannon_coins.ToString();
				}
							this.state = "waiting_for_message";
							break;
			// A one-time unlock. Once "player_zoom_unlock" is 1, further taps show the tip without
			// charging coins.
			case "zoomtouched":
				this.ShowTip("Use the Telescope",
						"to zoom in on the enemy");
				if(Global.player_zoom_unlock != 1 && Global.player_cannon_coins >= Global.zoom_cost){
					this.customAttributes.Add("type","UpgradeBought");
					this.customAttributes.Add("Upgrade","Zoom");
					Analyse(this.customAttributes);
					this.customAttributes.Clear();
					Global.player_zoom_unlock = 1;
					PlayerPrefs.SetInt("iszoom", Global.player_zoom_unlock);
					Global.player_cannon_coins -= Global.zoom_cost;
					PlayerPrefs.SetInt("cannonCoins", Global.player_cannon_coins);
					this.zoomText.text = "unlocked";
					this.coinText.text = Global.player_cannon_coins.ToString();
				}
							this.state = "waiting_for_message";
							break;
			// The shop's back button returns to the upgrade screen, not the level list.
			case "iapbacktouched":
				this.menuPosition.transform.position = new Vector3(this.upgradeScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			// Only the Android store is asked to restore purchases. Amazon builds only log the
			// attempt.
			case "restorepurchasestouched":
				if(!amazon){
					this.storeComponentDroid.RestorePurchases();
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","RestorePurchasesAttempted");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			// Starts a purchase only when the product is not yet owned. The attempt is logged
			// either way. The label changes later through UpdateIAP, once the store reports
			// ownership.
			case "removeadstouched":
				Debug.Log("removeads pressed");
				if(!amazon){
					if(!this.storeComponentDroid.CheckForOwned("removeads")){
						bool success1;
						success1 = this.storeComponentDroid.CDPurchaseNC("removeads");
					}
				} else {
					if(!this.storeComponentAmazon.CheckForOwned("removeads")){
						bool success1;
						success1 = this.storeComponentAmazon.CDPurchaseNC("removeads");
					}
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","RemoveAdsInit");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			// The same flow as remove ads, for "triplegains".
			case "triplerewardstouched":
				if(!amazon){
					if(!this.storeComponentDroid.CheckForOwned("triplegains")){
						bool success2;
						success2 = this.storeComponentDroid.CDPurchaseNC("triplegains");
					}
				} else {
					if(!this.storeComponentAmazon.CheckForOwned("triplegains")){
						bool success2;
						success2 = this.storeComponentAmazon.CDPurchaseNC("triplegains");
					}
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","TripleRewardsInit");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			// The same flow, for "extralevels".
			case "unlocklevelstouched":
				if(!amazon){
					if(!this.storeComponentDroid.CheckForOwned("extralevels")){
						bool success3;
						success3 = this.storeComponentDroid.CDPurchaseNC("extralevels");
					}
				} else {
					if(!this.storeComponentAmazon.CheckForOwned("extralevels")){
						bool success3;
						success3 = this.storeComponentAmazon.CDPurchaseNC("extralevels");
					}
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","UnlockLevelsInit");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			// The same flow, for "megapack".
			case "ultrapacktouched":
				if(!amazon){
					if(!this.storeComponentDroid.CheckForOwned("megapack")){
						bool success4;
						success4 = this.storeComponentDroid.CDPurchaseNC("megapack");
					}
				} else {
					if(!this.storeComponentAmazon.CheckForOwned("megapack")){
						bool success4;
						success4 = this.storeComponentAmazon.CDPurchaseNC("megapack");
					}
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","MegaPackInit");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			case "buycoinstouched":
				this.menuPosition.transform.position = new Vector3(this.coinScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			case "coinbacktouched":
				this.menuPosition.transform.position = new Vector3(this.iapScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.state = "waiting_for_message";
			break;
			// Coin packs go through CDPurchaseC with the pack's id and no ownership check, so each
			// tap starts a new purchase request. The next three cases differ only in the id and
			// the logged label.
			case "100coinstouched":
				if(!amazon){
					bool success5;
					success5 = this.storeComponentDroid.CDPurchaseC("100");
				} else {
					bool success5;
					success5 = this.storeComponentAmazon.CDPurchaseC("100");
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","100-400 Coins");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			case "300coinstouched":
				if(!amazon){
					bool success6;
					success6 = this.storeComponentDroid.CDPurchaseC("300");
				} else {
					bool success6;
					success6 = this.storeComponentAmazon.CDPurchaseC("300");
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","300-1000 Coins");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			case "800coinstouched":
				if(!amazon){
					bool success7;
					success7 = this.storeComponentDroid.CDPurchaseC("800");
				} else {
					bool success7;
					success7 = this.storeComponentAmazon.CDPurchaseC("800");
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","800-3000 Coins");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			case "2000coinstouched":
				if(!amazon){
					bool success8;
					success8 = this.storeComponentDroid.CDPurchaseC("2000");
				} else {
					bool success8;
					success8 = this.storeComponentAmazon.CDPurchaseC("2000");
				}
				this.customAttributes.Add("type","IAP");
				this.customAttributes.Add("Purchase","2000-10000 Coins");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			// Returns to the first screen. Unlike the other screen events, it is logged under the
			// key "Back".
			case "endgamebacktouched":
				this.menuPosition.transform.position = new Vector3(this.chooseScreenPos,
													this.menuPosition.transform.position.y,
													this.menuPosition.transform.position.z);
				this.customAttributes.Add("type","ScreenSelect");
				this.customAttributes.Add("Back","EndGameViewed!");
				Analyse(this.customAttributes);
				this.customAttributes.Clear();
				this.state = "waiting_for_message";
			break;
			}
	}
	/// <summary>
	/// Raises the tip panel to y = 4, sets both text lines and starts a 300-frame timer. A new tip
	/// while one is already showing replaces the text and restarts the timer. At 60 fps it stays up
	/// for about 5 seconds.
	/// </summary>
	public virtual void ShowTip(string topLine, string bottomLine){
		this.tipTimeOut = 300;
		this.isShowingTip = true;
		this.isTipMsg = true;
		int tipUpPos;
		tipUpPos = 4;
		this.tipMsg.transform.position = new Vector3(this.tipMsg.transform.position.x,
							tipUpPos,
							this.tipMsg.transform.position.z);
		this.tipTopLineText.text = topLine;
		this.tipBotLineText.text = bottomLine;
	}
	public virtual void OnGUI(){
	}
}
