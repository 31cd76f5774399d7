/*
 * Runs the in-game shop menu as a small message-driven state machine: other code calls Message
 * with a command string, and the next Update acts on that string once and puts state back to
 * waiting_for_message. Awake creates one store object, Play or Amazon, according to the amazon
 * flag, and loads the saved coin total. Start fills the level, cost and quantity labels from
 * Global and moves the menu to the upgrade screen. Purchases spend Global.player_cannon_coins,
 * write the new values to both Global and PlayerPrefs, and send an event through Analyse using the
 * shared customAttributes dictionary. Screens are switched by moving menuPosition along x, and a
 * two-line tip is shown by moving tipMsg and counting frames down in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InGameMenuController : MonoBehaviour
{
	/// <summary>
	/// Selects the store backend. False uses storeDroid and storeComponentDroid, true uses
	/// storeAmazon and storeComponentAmazon. Awake and every coin-pack case branch on this same
	/// flag, so changing it after Awake would reach a store component that was never set.
	/// </summary>
	public bool amazon=false;
	/// <summary>
	/// The x position of this object selects the visible screen: upgradeScreenPos shows the
	/// upgrades and coinScreenPos shows the coin packs. Only x is changed; y and z are kept each
	/// time.
	/// </summary>
	public GameObject menuPosition;
	
	/// <summary>
	/// Current command. Message sets it and Update reads it. Every handled case except exittouched
	/// resets it to waiting_for_message, so each action runs only once. An unrecognised string
	/// falls to default and stays, doing nothing each frame until the next Message.
	/// </summary>
	private String state;
	
	/// <summary>
	/// Set in Awake from the instantiated storeDroid copy; only used when amazon is false.
	/// </summary>
	private PlayStore storeComponentDroid;
	public GameObject storeDroid;
	public GameObject iabManager;
	public GameObject iabListener;
	
	/// <summary>
	/// Set in Awake from the instantiated storeAmazon copy; only used when amazon is true.
	/// </summary>
	private AmazonStore storeComponentAmazon;
	public GameObject storeAmazon;
	public GameObject amaManager;
	public GameObject amaListener;
	
	/// <summary>
	/// These are x values written to menuPosition. 300 is applied in Start and by coinbacktouched.
	/// 340 is applied by getcoinstouched, buycoinstouched and any purchase the player cannot
	/// afford.
	/// </summary>
	private int upgradeScreenPos=300;
	private int coinScreenPos=340;
	private int tapjoyPos=380;
	
	private string lastMessage;
	
	public GameObject tipMsg;
	/// <summary>
	/// ShowTip sets this together with isShowingTip, and the tip timeout clears it.
	/// </summary>
	private bool isTipMsg=false;
	/// <summary>
	/// While this is true, Update counts tipTimeOut down by one each frame.
	/// </summary>
	private bool isShowingTip=false;
	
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
			
	private SpawnPoint spawnPoint;
	
	/// <summary>
	/// Frames left before the tip is moved back. ShowTip sets it to 300 and Update subtracts one
	/// per call, so a tip stays for 300 frames. That is about five seconds at 60 frames per second,
	/// and longer at lower frame rates.
	/// </summary>
	private float tipTimeOut=0;
	
	/// <summary>
	/// Reused for every analytics event. Dictionary.Add throws on a duplicate key, so each case
	/// adds its two keys, calls Analyse and clears the dictionary straight away. The next event can
	/// then add the same keys again.
	/// </summary>
	private Dictionary<String,String> customAttributes = new Dictionary<String,String>();
	
	/// <summary>
	/// Passes the attribute dictionary to Pingflux.UserRecord, then calls Upload and FlushBuffer.
	/// Each event is therefore sent as it is recorded, with no batching in this class. The caller
	/// still holds the dictionary and clears it after this returns.
	/// </summary>
	public virtual void Analyse (Dictionary<String,String> dict)
	{
		Pingflux.UserRecord(dict);
		Pingflux.Upload();
		Pingflux.FlushBuffer();
	}
	
	/// <summary>
	/// Runs before Start. It sets the initial state, instantiates one store prefab at this object's
	/// position and rotation and keeps its store component, then restores the coin total and places
	/// the tip.
	/// </summary>
	public virtual void Awake() {
		state="waiting_for_message";
		
		GameObject droidStoreCopy;
		GameObject amazonStoreCopy;
		if(!amazon) {
			droidStoreCopy= (GameObject)Instantiate(storeDroid, transform.position, transform.rotation);
			storeComponentDroid = (PlayStore)droidStoreCopy.GetComponent(typeof(PlayStore));

		} else {
			amazonStoreCopy= (GameObject)Instantiate(storeAmazon, transform.position, transform.rotation);
			storeComponentAmazon = (AmazonStore)amazonStoreCopy.GetComponent(typeof(AmazonStore));
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch starts with 0 coins.
		// The saved value overwrites Global.player_cannon_coins each time this menu wakes.
		int cannonCoins = PlayerPrefs.GetInt("cannonCoins");
		Global.player_cannon_coins = cannonCoins;
		
		coinText.text=Global.player_cannon_coins.ToString();
		
		// Places the tip 6 units above this object. ShowTip moves it to 4 units above, and the
		// timeout in Update returns it to 6, so these offsets belong together.
		float y = transform.position.y + 6;
		Vector3 tipPos = tipMsg.transform.position;
		tipPos.y=y;
		tipMsg.transform.position=tipPos;
	}
	
	/// <summary>
	/// Runs after Awake. The SpawnPoint object must exist in the scene at this point, because
	/// GameObject.Find returns null when no object has that name and the GetComponent call would
	/// then throw.
	/// </summary>
	public virtual void Start() {
		spawnPoint = (SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
		defLevelText.text=Global.player_defence_reduction_level.ToString();
		canLevelText.text=Global.player_cannon_damage_level.ToString();
		rofLevelText.text=Global.player_rof_level.ToString();
		radLevelText.text=Global.player_explosion_radius_level.ToString();
		// Maps levels 0 to 3 to the cost of the next level and level 4 to MAX. For example, level
		// 2 shows defence_level_cost_three. A level outside 0 to 4 matches no branch and leaves
		// the label with its scene text. The three blocks below use the same mapping for cannon
		// damage, rate of fire and explosion radius.
		if(Global.player_defence_reduction_level==0) defCostText.text = "Cost: "+Global.defence_level_cost_one;
		else if(Global.player_defence_reduction_level==1) defCostText.text = "Cost: "+Global.defence_level_cost_two;
		else if(Global.player_defence_reduction_level==2) defCostText.text = "Cost: "+Global.defence_level_cost_three;
		else if(Global.player_defence_reduction_level==3) defCostText.text = "Cost: "+Global.defence_level_cost_four;
		else if(Global.player_defence_reduction_level==4) defCostText.text = "MAX";
		
		if(Global.player_cannon_damage_level==0) canCostText.text = "Cost: "+Global.cannon_level_cost_one;
		else if(Global.player_cannon_damage_level==1) canCostText.text = "Cost: "+Global.cannon_level_cost_two;
		else if(Global.player_cannon_damage_level==2) canCostText.text = "Cost: "+Global.cannon_level_cost_three;
		else if(Global.player_cannon_damage_level==3) canCostText.text = "Cost: "+Global.cannon_level_cost_four;
		else if(Global.player_cannon_damage_level==4) canCostText.text = "MAX";
		
		if(Global.player_rof_level==0) rofCostText.text = "Cost: "+Global.rof_level_cost_one;
		else if(Global.player_rof_level==1) rofCostText.text = "Cost: "+Global.rof_level_cost_two;
		else if(Global.player_rof_level==2) rofCostText.text = "Cost: "+Global.rof_level_cost_three;
		else if(Global.player_rof_level==3) rofCostText.text = "Cost: "+Global.rof_level_cost_four;
		else if(Global.player_rof_level==4) rofCostText.text = "MAX";
		
		if(Global.player_explosion_radius_level==0) radCostText.text = "Cost: "+Global.exprad_level_cost_one;
		else if(Global.player_explosion_radius_level==1) radCostText.text = "Cost: "+Global.exprad_level_cost_two;
		else if(Global.player_explosion_radius_level==2) radCostText.text = "Cost: "+Global.exprad_level_cost_three;
		else if(Global.player_explosion_radius_level==3) radCostText.text = "Cost: "+Global.exprad_level_cost_four;
		else if(Global.player_explosion_radius_level==4) radCostText.text = "MAX";
		
		// Consumables and zoom have a flat cost, so after a purchase only their quantity labels
		// change.
		healthCostText.text = "Cost: "+Global.healthpack_cost;
		ammoCostText.text = "Cost: "+Global.ammo_cost;
		mortCostText.text = "Cost: "+Global.mortar_cost;
		zoomCostText.text = "Cost: "+Global.zoom_cost;
		
		healthQtyText.text = "Qty: "+Global.player_health_pack_amount;
		ammoQtyText.text = "Qty: "+Global.player_ammo_amount;
		mortQtyText.text = "Qty: "+Global.player_mortar_amount;
		
		// Any value other than 0 shows unlocked here, while zoomtouched treats only 1 as already
		// owned.
		if(Global.player_zoom_unlock==0) zoomText.text = "locked"; else zoomText.text = "unlocked";
		
		// Opens on the upgrade screen by moving menuPosition to x 300.
		Vector3 menuPos = menuPosition.transform.position;
		menuPos.x=upgradeScreenPos;
		menuPosition.transform.position=menuPos;
	}
	
	public virtual void WaitToShowInterstitial() {
	}
	
	/// <summary>
	/// Entry point for button touches. It only stores the string, and the action runs in the next
	/// Update, so if two messages arrive in one frame only the last one is acted on.
	/// </summary>
	public virtual void Message(String msg) {
		lastMessage=msg;
		state=msg;
	}
	
	/// <summary>
	/// Each frame this refreshes the coin and quantity labels, so changes other code makes to these
	/// globals appear within a frame. It then advances the tip timer and runs the action for the
	/// current state.
	/// </summary>
	public virtual void Update() {
		coinText.text=Global.player_cannon_coins.ToString();
		healthQtyText.text = "Qty: "+Global.player_health_pack_amount;
		ammoQtyText.text = "Qty: "+Global.player_ammo_amount;
		mortQtyText.text = "Qty: "+Global.player_mortar_amount;
		
		if(isShowingTip) {
			// Counts frames, not seconds; see tipTimeOut.
			tipTimeOut--;
			if(tipTimeOut>0);
			else {
				// When the count reaches zero or below, the tip goes back to the height set in
				// Awake and both tip flags clear.
				float y = transform.position.y + 6;
				Vector3 tipPos = tipMsg.transform.position;
				tipPos.y=y;
				tipMsg.transform.position=tipPos;
				isShowingTip=false;
				isTipMsg=false;
			}
		}
		// Each case below handles one command string from Message.
		switch(state) {
		
		case "waiting_for_message":
		
		break;
		
		// Opens the Tapjoy offer wall through its plugin, then goes back to waiting.
		case "tapjoymenutouched":
				TapjoyPlugin.ShowOffers();
				Debug.Log("SHOW OFFERS");
			state="waiting_for_message";
		break;
		
		// Leaves the game. It finds the instantiated MenuStore object by its clone name and calls
		// SetScreen(2) on it, saves ammo and coins, and saves the current wave through spawnPoint.
		// It then loads scene index 0. Health packs, mortars, zoom and upgrade levels are already
		// saved at purchase time, so only these values are written here. State is not reset
		// because the scene is replaced.
		case "exittouched":
			GameObject.Find("MenuStore(Clone)").GetComponent<MenuStore>().SetScreen(2);
			PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
			PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
			spawnPoint.SaveCurrentWave(); 
			Application.LoadLevel(0);
		break;
		
		// Turns off the shop camera through spawnPoint before starting the next wave.
		case "nextwavetouched":
			spawnPoint.ShopCameraOff();
			spawnPoint.StartNextWave();
			state="waiting_for_message";
		break;
		
		// Moves the menu to the coin-pack screen at x 340. coinbacktouched moves it back to 300.
		case "getcoinstouched":
			Vector3 getCoinsMenuPos = menuPosition.transform.position;
			getCoinsMenuPos.x=coinScreenPos;
			menuPosition.transform.position=getCoinsMenuPos;
			state="waiting_for_message";
		break;
		
		case "coinbacktouched":
			Vector3 coinBackMenuPos = menuPosition.transform.position;
			coinBackMenuPos.x=upgradeScreenPos;
			menuPosition.transform.position=coinBackMenuPos;
			state="waiting_for_message";
		break;
		
		// Only turns the shop camera off; the menu's x position stays where it was.
		case "upgradebacktouched":
			spawnPoint.ShopCameraOff();
			state="waiting_for_message";
		break;
		
		// Each upgrade case shows the tip, then reads the saved level. If the coins cover the next
		// level's cost, it logs the event, raises the level in PlayerPrefs and Global, sets the
		// matching current value to that level's increment, subtracts the cost, saves the coins
		// and shows the next cost. If the coins fall short, the menu moves to the coin screen
		// instead. Example: with 150 coins and a level-0 cost of 100, the level becomes 1 and 50
		// coins remain.
		case "defredtouched":
			// The tip is shown on every touch, whether or not anything is bought.
			ShowTip("each level adds 25 percent damage","reduction to your cannon");
			// The level comes from the deflevel key in PlayerPrefs, which reads as 0 when missing.
			// Start showed Global.player_defence_reduction_level instead; each purchase below
			// writes both.
			int defLevel=PlayerPrefs.GetInt("deflevel");
			if(defLevel==0){
				// The comparison is >=, so having exactly the cost buys the level and leaves 0
				// coins.
				if(Global.player_cannon_coins>=Global.defence_level_cost_one){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DefenceLevel-One");
					Analyse(customAttributes);customAttributes.Clear();
				
					PlayerPrefs.SetInt("deflevel",1);
					Global.player_defence_reduction_level=1;
					Global.player_defence_current=Global.player_defence_inc_one;
					Global.player_cannon_coins-=Global.defence_level_cost_one;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					defCostText.text = "Cost: "+Global.defence_level_cost_two;
					
					// Only purchases made from level 0, in any of the four upgrade cases, report
					// the buy_upgrade achievement at 100. The saved firstupgrade flag stops later
					// reports, including in later sessions.
					if(PlayerPrefs.GetInt("firstupgrade")!=1) {
						GameCenterBinding.reportAchievement("buy_upgrade",100f);
						PlayerPrefs.SetInt("firstupgrade",1);
					}
					
				} else {
					// Not enough coins, so the menu moves to the coin-pack screen.
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(defLevel==1){
				if(Global.player_cannon_coins>=Global.defence_level_cost_two){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DefenceLevel-Two");
					Analyse(customAttributes);customAttributes.Clear();
				
					PlayerPrefs.SetInt("deflevel",2);
					Global.player_defence_reduction_level=2;
					Global.player_defence_current=Global.player_defence_inc_two;
					Global.player_cannon_coins-=Global.defence_level_cost_two;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					defCostText.text = "Cost: "+Global.defence_level_cost_three;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(defLevel==2){
				if(Global.player_cannon_coins>=Global.defence_level_cost_three){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DefenceLevel-Three");
					Analyse(customAttributes);customAttributes.Clear();
				
					PlayerPrefs.SetInt("deflevel",3);
					Global.player_defence_reduction_level=3;
					Global.player_defence_current=Global.player_defence_inc_three;
					Global.player_cannon_coins-=Global.defence_level_cost_three;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					defCostText.text = "Cost: "+Global.defence_level_cost_four;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(defLevel==3){
				if(Global.player_cannon_coins>=Global.defence_level_cost_four){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DefenceLevel-Four");
					Analyse(customAttributes);customAttributes.Clear();
				
					PlayerPrefs.SetInt("deflevel",4);
					Global.player_defence_reduction_level=4;
					Global.player_defence_current=Global.player_defence_inc_four;
					Global.player_cannon_coins-=Global.defence_level_cost_four;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					defCostText.text = "MAX";
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(defLevel==4){
			}
			
			// These lines run after every branch, including level 4 where nothing is bought, so
			// the level and coin labels match Global after each touch.
			defLevelText.text=Global.player_defence_reduction_level.ToString();
			coinText.text=Global.player_cannon_coins.ToString();
			state="waiting_for_message";
		break;
		
		// Same flow as defredtouched, keyed by canlevel and setting
		// Global.player_explosion_damage_current.
		case "candamtouched":
			ShowTip("each level adds 25 percent damage","increase to your cannon");
			int canLevel = PlayerPrefs.GetInt("canlevel");
			if(canLevel==0){
				if(Global.player_cannon_coins>=Global.cannon_level_cost_one){
					
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DamageLevel-One");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("canlevel",1);
					Global.player_cannon_damage_level=1;
					Global.player_explosion_damage_current=Global.player_explosion_damage_inc_one;
					Global.player_cannon_coins-=Global.cannon_level_cost_one;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					canCostText.text = "Cost: "+Global.cannon_level_cost_two;
					
					if(PlayerPrefs.GetInt("firstupgrade")!=1) {
						GameCenterBinding.reportAchievement("buy_upgrade",100f);
						PlayerPrefs.SetInt("firstupgrade",1);
					}
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(canLevel==1){
				if(Global.player_cannon_coins>=Global.cannon_level_cost_two){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DamageLevel-Two");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("canlevel",2);
					Global.player_cannon_damage_level=2;
					Global.player_explosion_damage_current=Global.player_explosion_damage_inc_two;
					Global.player_cannon_coins-=Global.cannon_level_cost_two;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					canCostText.text = "Cost: "+Global.cannon_level_cost_three;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(canLevel==2){
				if(Global.player_cannon_coins>=Global.cannon_level_cost_three){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DamageLevel-Three");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("canlevel",3);
					Global.player_cannon_damage_level=3;
					Global.player_explosion_damage_current=Global.player_explosion_damage_inc_three;
					Global.player_cannon_coins-=Global.cannon_level_cost_three;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					canCostText.text = "Cost: "+Global.cannon_level_cost_four;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(canLevel==3){
				if(Global.player_cannon_coins>=Global.cannon_level_cost_four){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","DamageLevel-Four");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("canlevel",4);
					Global.player_cannon_damage_level=4;
					Global.player_explosion_damage_current=Global.player_explosion_damage_inc_four;
					Global.player_cannon_coins-=Global.cannon_level_cost_four;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					// At level 4 the label reads MAX, and later touches reach the empty level-4
					// branch, which buys nothing.
					canCostText.text = "MAX";
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(canLevel==4){
			}
			
			canLevelText.text=Global.player_cannon_damage_level.ToString();
			coinText.text=Global.player_cannon_coins.ToString();
			state="waiting_for_message";
		break;
		
		// Same flow as defredtouched, keyed by roflevel and setting Global.player_ROF_current.
		case "roftouched":
			ShowTip("each level adds 25 percent increase","in the rate of fire of your cannon");
			int rofLevel = PlayerPrefs.GetInt("roflevel");
			if(rofLevel==0){
				if(Global.player_cannon_coins>=Global.rof_level_cost_one){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","ROFLevel-One");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("roflevel",1);
					Global.player_rof_level=1;
					Global.player_ROF_current=Global.player_ROF_inc_one;
					Global.player_cannon_coins-=Global.rof_level_cost_one;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					rofCostText.text = "Cost: "+Global.rof_level_cost_two;
					
					if(PlayerPrefs.GetInt("firstupgrade")!=1) {
						// The integer 100 converts to the same float value as the 100f used in the
						// other cases.
						GameCenterBinding.reportAchievement("buy_upgrade",100);
						PlayerPrefs.SetInt("firstupgrade",1);
					}
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(rofLevel==1){
				if(Global.player_cannon_coins>=Global.rof_level_cost_two){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","ROFLevel-Two");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("roflevel",2);
					Global.player_rof_level=2;
					Global.player_ROF_current=Global.player_ROF_inc_two;
					Global.player_cannon_coins-=Global.rof_level_cost_two;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					rofCostText.text = "Cost: "+Global.rof_level_cost_three;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(rofLevel==2){
				if(Global.player_cannon_coins>=Global.rof_level_cost_three){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","ROFLevel-Three");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("roflevel",3);
					Global.player_rof_level=3;
					Global.player_ROF_current=Global.player_ROF_inc_three;
					Global.player_cannon_coins-=Global.rof_level_cost_three;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					rofCostText.text = "Cost: "+Global.rof_level_cost_four;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(rofLevel==3){
				if(Global.player_cannon_coins>=Global.rof_level_cost_four){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","ROFLevel-Four");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("roflevel",4);
					Global.player_rof_level=4;
					Global.player_ROF_current=Global.player_ROF_inc_four;
					Global.player_cannon_coins-=Global.rof_level_cost_four;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					rofCostText.text = "MAX";
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(rofLevel==4){
			}
			
			rofLevelText.text=Global.player_rof_level.ToString();
			coinText.text=Global.player_cannon_coins.ToString();
			state="waiting_for_message";
		break;
		
		// Same flow as defredtouched, keyed by radlevel and setting
		// Global.player_explosion_radius_current.
		case "expradiustouched":
			ShowTip("each level adds 25 percent increase","in the radius of your explosions");
			int radLevel = PlayerPrefs.GetInt("radlevel");
			if(radLevel==0){
				if(Global.player_cannon_coins>=Global.exprad_level_cost_one){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","RadiusLevel-One");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("radlevel",1);
					Global.player_explosion_radius_level=1;
					Global.player_explosion_radius_current=Global.player_explosion_radius_inc_one;
					Global.player_cannon_coins-=Global.exprad_level_cost_one;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					radCostText.text = "Cost: "+Global.exprad_level_cost_two;
					
					if(PlayerPrefs.GetInt("firstupgrade")!=1) {
						GameCenterBinding.reportAchievement("buy_upgrade",100);
						PlayerPrefs.SetInt("firstupgrade",1);
					}
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(radLevel==1){
				if(Global.player_cannon_coins>=Global.exprad_level_cost_two){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","RadiusLevel-Two");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("radlevel",2);
					Global.player_explosion_radius_level=2;
					Global.player_explosion_radius_current=Global.player_explosion_radius_inc_two;
					Global.player_cannon_coins-=Global.exprad_level_cost_two;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					radCostText.text = "Cost: "+Global.exprad_level_cost_three;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(radLevel==2){
				if(Global.player_cannon_coins>=Global.exprad_level_cost_three){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","RadiusLevel-Three");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("radlevel",3);
					Global.player_explosion_radius_level=3;
					Global.player_explosion_radius_current=Global.player_explosion_radius_inc_three;
					Global.player_cannon_coins-=Global.exprad_level_cost_three;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					radCostText.text = "Cost: "+Global.exprad_level_cost_four;
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(radLevel==3){
				if(Global.player_cannon_coins>=Global.exprad_level_cost_four){
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","RadiusLevel-Four");
					Analyse(customAttributes);customAttributes.Clear();
					
					PlayerPrefs.SetInt("radlevel",4);
					Global.player_explosion_radius_level=4;
					Global.player_explosion_radius_current=Global.player_explosion_radius_inc_four;
					Global.player_cannon_coins-=Global.exprad_level_cost_four;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					radCostText.text = "MAX";
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			} else if(radLevel==4){
			}
			
			radLevelText.text=Global.player_explosion_radius_level.ToString();
			coinText.text=Global.player_cannon_coins.ToString();
			state="waiting_for_message";
		break;
		
		// Consumables have no cap. Each affordable touch buys one more, and the new count is saved
		// under healthpacks straight away.
		case "healthtouched":
			Debug.Log("hp touched");
			ShowTip("Gives you health packs to use","whilst in battle");
			if(Global.player_cannon_coins>=Global.healthpack_cost){
				
				customAttributes.Add("type","UpgradeBought");
				customAttributes.Add("Upgrade","HealthPack");
				Analyse(customAttributes);customAttributes.Clear();
					
				Global.player_health_pack_amount++;
				PlayerPrefs.SetInt("healthpacks",Global.player_health_pack_amount);
				Global.player_cannon_coins-=Global.healthpack_cost;
				PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
				healthQtyText.text = "Qty: "+Global.player_health_pack_amount.ToString();
				coinText.text=Global.player_cannon_coins.ToString();
			} else {
				Vector3 menuPos = menuPosition.transform.position;
				menuPos.x=coinScreenPos;
				menuPosition.transform.position=menuPos;
			}
			state="waiting_for_message";
		break;
		
		case "ammotouched":
			ShowTip("make sure you have a stead supply of ammo","four your cannon");
			if(Global.player_cannon_coins>=Global.ammo_cost){
				
				customAttributes.Add("type","UpgradeBought");
				customAttributes.Add("Upgrade","Ammo");
				Analyse(customAttributes);customAttributes.Clear();
				
				// Each purchase adds 500 rounds, so 200 ammo becomes 700. The total is saved under
				// ammoamount here and again on exit.
				Global.player_ammo_amount+=500;
				PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
				Global.player_cannon_coins-=Global.ammo_cost;
				PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
				ammoQtyText.text = "Qty: "+Global.player_ammo_amount.ToString();
				coinText.text=Global.player_cannon_coins.ToString();
			} else {
				Vector3 menuPos = menuPosition.transform.position;
				menuPos.x=coinScreenPos;
				menuPosition.transform.position=menuPos;
			}
			state="waiting_for_message";
		break;
		
		// Buys one mortar per affordable touch and saves the count under mortaramount.
		case "mortartouched":
			ShowTip("powerful mortar support for when","you run into trouble");
			if(Global.player_cannon_coins>=Global.mortar_cost){
				
				customAttributes.Add("type","UpgradeBought");
				customAttributes.Add("Upgrade","Mortar");
				Analyse(customAttributes);customAttributes.Clear();
				
				Global.player_mortar_amount++;
				PlayerPrefs.SetInt("mortaramount",Global.player_mortar_amount);
				Global.player_cannon_coins-=Global.mortar_cost;
				PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
				mortQtyText.text = "Qty: "+Global.player_mortar_amount.ToString();
				coinText.text=Global.player_cannon_coins.ToString();
			} else {
				Vector3 menuPos = menuPosition.transform.position;
				menuPos.x=coinScreenPos;
				menuPosition.transform.position=menuPos;
			}
			state="waiting_for_message";
		break;
		
		
		// Zoom is a one-time unlock. Once Global.player_zoom_unlock is 1, a touch only shows the
		// tip and spends nothing. The unlock is saved under iszoom.
		case "zoomtouched":
			ShowTip("Use the Telescope","to zoom in on the enemy");
			if(Global.player_zoom_unlock!=1){
				if(Global.player_cannon_coins>=Global.zoom_cost){
					
					customAttributes.Add("type","UpgradeBought");
					customAttributes.Add("Upgrade","Zoom");
					Analyse(customAttributes);customAttributes.Clear();
					
					Global.player_zoom_unlock=1;
					PlayerPrefs.SetInt("iszoom",Global.player_zoom_unlock);
					Global.player_cannon_coins-=Global.zoom_cost;
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					zoomText.text = "unlocked";
					coinText.text=Global.player_cannon_coins.ToString();
				} else {
					Vector3 menuPos = menuPosition.transform.position;
					menuPos.x=coinScreenPos;
					menuPosition.transform.position=menuPos;
				}
			}
			state="waiting_for_message";
		break;		
		
		
		// Does the same as getcoinstouched and moves the menu to the coin-pack screen.
		case "buycoinstouched":
			Vector3 buyCoinsMenuPos = menuPosition.transform.position;
			buyCoinsMenuPos.x=coinScreenPos;
			menuPosition.transform.position=buyCoinsMenuPos;
			state="waiting_for_message";
		break;
		
		// Each coin-pack button passes its pack string to whichever store Awake created. The event
		// is recorded right after that call; the code reads no result from the store before
		// recording it.
		case "100coinstouched":
			
			if(!amazon) storeComponentDroid.CDPurchaseC("100"); else storeComponentAmazon.CDPurchaseC("100");
			
			customAttributes.Add("type","IAP");
			customAttributes.Add("Purchase","100-400 Coins");
			Analyse(customAttributes);customAttributes.Clear();
			
			state="waiting_for_message";
		break;
		
		case "300coinstouched":
			
			if(!amazon) storeComponentDroid.CDPurchaseC("300"); else storeComponentAmazon.CDPurchaseC("300");
			
			customAttributes.Add("type","IAP");
			customAttributes.Add("Purchase","300-1000 Coins");
			Analyse(customAttributes);customAttributes.Clear();
			
			state="waiting_for_message";
		break;
		
		case "800coinstouched":
			
			if(!amazon) storeComponentDroid.CDPurchaseC("800"); else storeComponentAmazon.CDPurchaseC("800");
			
			customAttributes.Add("type","IAP");
			customAttributes.Add("Purchase","800-3000 Coins");
			Analyse(customAttributes);customAttributes.Clear();
			
			state="waiting_for_message";
		break;
		
		case "2000coinstouched":
			
			if(!amazon) storeComponentDroid.CDPurchaseC("2000"); else storeComponentAmazon.CDPurchaseC("2000");
			
			customAttributes.Add("type","IAP");
			customAttributes.Add("Purchase","2000-10000 Coins");
			Analyse(customAttributes);customAttributes.Clear();
			
			state="waiting_for_message";
		break;
		
		// Unrecognised strings do nothing and stay in state.
		default:
		break;
		}
	}
	
	/// <summary>
	/// Shows the two tip lines by moving tipMsg to 4 units above this object and restarting the
	/// 300-frame countdown. A new tip during an old one replaces the text and resets the timer.
	/// </summary>
	public virtual void ShowTip(String topLine,String bottomLine) {
		tipTimeOut=300;
		isShowingTip=true;
		isTipMsg=true;
		
		float y = transform.position.y + 4;
		Vector3 tipPos = tipMsg.transform.position;
		tipPos.y=y;
		tipMsg.transform.position=tipPos;
		tipTopLineText.text=topLine;
		tipBotLineText.text=bottomLine;
	}
}
