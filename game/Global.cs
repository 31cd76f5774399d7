/*
 * Holds the game's shared state as static fields: the cannon's upgrade tiers and current stats,
 * shop prices, the saved upgrade levels and inventory, and enemy starting stats with per-level
 * increase rates for the mine, valley, cross, harb and shark sets. OnAwake fills them once per
 * process from hard-coded numbers and the levels saved in PlayerPrefs, and SetVars can then
 * overwrite most of them from a JSON string. Reset zeroes the saved progress and puts the cannon
 * stats back to their defaults, while StartGame refills player health. Reset and StartGame copy
 * the default fields, which stay zero until OnAwake or SetVars assigns them, so the order of calls
 * matters.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every member is static, so each script that touches Global reads and writes the same single copy
/// of each value for the life of the process. Only the PlayerPrefs calls in Reset and OnAwake reach
/// stored data; everything else lives in memory and is rebuilt on the next launch.
/// </summary>
public class Global {
	
	/// <summary>
	/// Starts false as a static bool and is set true only on the last line of OnAwake's guarded
	/// block. Nothing in this class clears it, so every later OnAwake call in the same process does
	/// nothing.
	/// </summary>
	static bool isAwake;
	//these are questions answered/balls fired this session - if it's set to 5 this session the next reset will ask to rate you
	public static int ballsFired;
	/// <summary>
	/// These five flags start false, and nothing in this class sets them, so any purchase state has
	/// to be written into them from outside.
	/// </summary>
	public static bool removeads;//in app purchase but requires network connection
	public static bool triplegains;//in app purchase
	public static bool extralevels;//in app purchase
	public static bool megapack;//in app purchase but requires network connection
	public static bool isPaid;//set to true if it's the paid version of the app;
	
	//these are the defaults
	public static float player_total_health_default;
	//cannon attributes
	public static float player_explosion_damage_default;
	/// <summary>
	/// The defaults stay at zero until OnAwake or SetVars assigns them. Reset and StartGame copy
	/// from these fields, so calling either one first would put zeros into the current stats.
	/// </summary>
	public static float player_explosion_radius_default;
	public static float player_ROF_default;
	public static float player_defence_default;
	
	//these are the current values
	public static float player_total_health_current;
	/// <summary>
	/// OnAwake and SetVars choose each current value from the matching default and tiers by the
	/// saved level, and Reset sets each one back to its default. Current total health is instead
	/// set from its default by OnAwake, StartGame and SetVars.
	/// </summary>
	public static float player_explosion_damage_current;
	public static float player_explosion_radius_current;
	public static float player_ROF_current;
	public static float player_defence_current;
	
	//these are the health that each level awards
	//cannon attributes
	public static float player_total_health_inc_one;//+10% on the default
	/// <summary>
	/// Each tier holds an absolute value rather than a delta: OnAwake computes default plus default
	/// times the percentage. With the 3000 default this gives 3300, 3600, 3900 and 4200. No method
	/// here picks a health tier by level.
	/// </summary>
	public static float player_total_health_inc_two;//+20% on the default
	public static float player_total_health_inc_three;//+30% on the default
	public static float player_total_health_inc_four;//+40% on the default
	
	/// <summary>
	/// Computed from the damage default in OnAwake: 100 gives 125, 150, 175 and 200. A change to
	/// the default inside OnAwake moves all four tiers with it.
	/// </summary>
	public static float player_explosion_damage_inc_one;//+25% on the default
	public static float player_explosion_damage_inc_two;//+50% on the default
	public static float player_explosion_damage_inc_three;//+75% on the default
	public static float player_explosion_damage_inc_four;//+100% on the default
	
	/// <summary>
	/// OnAwake hard-codes these as 12, 14, 16 and 18 instead of computing them, so changing the
	/// radius default there leaves the tiers where they are.
	/// </summary>
	public static float player_explosion_radius_inc_one;//+20% on the default
	public static float player_explosion_radius_inc_two;//+40% on the default
	public static float player_explosion_radius_inc_three;// +60% on the default
	public static float player_explosion_radius_inc_four;//+80% on the default
	
	/// <summary>
	/// Hard-coded as 0.9, 0.8, 0.7 and 0.6 in OnAwake. The tiers fall as the level rises, starting
	/// from the default of 1. SetVars never replaces them.
	/// </summary>
	public static float player_ROF_inc_one;//-10% on the default
	public static float player_ROF_inc_two;//-20% on the default
	public static float player_ROF_inc_three;//-30% on the default
	public static float player_ROF_inc_four;//-40% on the default
	
	/// <summary>
	/// Hard-coded in OnAwake as 0.95, 0.9, 0.85 and 0.8 beneath a default of 1. SetVars can replace
	/// the default and all four tiers.
	/// </summary>
	public static float player_defence_inc_one;//-5% on the default
	public static float player_defence_inc_two;//-10% on the default
	public static float player_defence_inc_three;//-15% on the default
	public static float player_defence_inc_four;//-20% on the default
	
	/*these are the purchases, some are in-app purchases, 
	others are obtained in game play
	 
	global in game purchase levels - different store
	*/
	public static int player_health_level;//player health pack(s)
	
	/// <summary>
	/// Each level is an index into its five-value tier set: 0 picks the default and 1 to 4 pick
	/// inc_one to inc_four. The levels load from the PlayerPrefs keys deflevel, canlevel, roflevel
	/// and radlevel, and Reset writes 0 to each.
	/// </summary>
	public static int player_defence_reduction_level;
	public static int player_cannon_damage_level;
	public static int player_rof_level;
	public static int player_explosion_radius_level;
	
	/// <summary>
	/// The counts load from the keys healthpacks, ammoamount, mortaramount and iszoom.
	/// player_health_pack_gain is never stored in PlayerPrefs: OnAwake sets it to 250 and SetVars
	/// may replace it.
	/// </summary>
	public static int player_health_pack_amount;
	public static float player_health_pack_gain;
	public static int player_ammo_amount;
	public static int player_mortar_amount;
	public static int player_zoom_unlock;
	/// <summary>
	/// Loaded from the cannonCoins key in OnAwake and Reset, and Reset writes 0 there first.
	/// </summary>
	public static int player_cannon_coins;
	
	/// <summary>
	/// Each upgrade path has four step prices, indexed by the level being bought. OnAwake gives all
	/// four paths the same ladder of 200, 400, 750 and 1250, and SetVars may set each ladder
	/// separately.
	/// </summary>
	public static int defence_level_cost_one;
	public static int defence_level_cost_two;
	public static int defence_level_cost_three;
	public static int defence_level_cost_four;
	
	public static int cannon_level_cost_one;
	public static int cannon_level_cost_two;
	public static int cannon_level_cost_three;
	public static int cannon_level_cost_four;
	
	public static int rof_level_cost_one;
	public static int rof_level_cost_two;
	public static int rof_level_cost_three;
	public static int rof_level_cost_four;
	
	public static int exprad_level_cost_one;
	public static int exprad_level_cost_two;
	public static int exprad_level_cost_three;
	public static int exprad_level_cost_four;
	
	/// <summary>
	/// Flat per-item prices that OnAwake sets to 25, 75, 50 and 250, in the order of these four
	/// fields; SetVars may replace them.
	/// </summary>
	public static int healthpack_cost;
	public static int ammo_cost;
	public static int mortar_cost;
	public static int zoom_cost;
	
	//current stats - these will increment and show how tough the enemies are getting to kill
	//officer starting values
	public static float officer_current_health;
	/// <summary>
	/// No method in this class writes the current enemy fields, so they start at the float default
	/// of zero until other code assigns them.
	/// </summary>
	public static float officer_current_damage;
	public static float officer_current_walkspeed;
	public static float officer_current_ROF;
	
	//infantry starting values
	public static float soldier_current_health;
	public static float soldier_current_damage;
	public static float soldier_current_walkspeed;
	public static float soldier_current_ROF;
	public static float soldier_current_runspeed;
	
	//cannon starting values
	public static float cannon_current_health;
	public static float cannon_current_damage;
	public static float cannon_current_walkspeed;
	public static float cannon_current_ROF;
	
	//the ship
	public static float ship_current_health;
	public static float ship_current_damage;
	public static float ship_current_walkspeed;
	public static float ship_current_ROF;
	public static float ship_current_droprate;
	
	//boat starting values - destroyable
	public static float boat_current_health;
	public static float boat_current_walkspeed;

	//cavalry starting values
	public static float cavalry_current_health;
	public static float cavalry_current_damage;
	public static float cavalry_current_walkspeed;
	public static float cavalry_current_ROF;


	/*this is the official version of the stats for each enemy for each level
	a lot of these are just leftover starting values for cleaning up loose ends
	later on since the gain of stats have been removed for the time being*/

	//minefield officer starting values
	public static float mine_officer_starting_health;
	/// <summary>
	/// Each stat comes as a starting value and an increase. OnAwake gives health and damage an
	/// increase of 0.05 and gives walk speed and ROF an increase of 0. No code in this class
	/// applies an increase to its starting value.
	/// </summary>
	public static float mine_officer_starting_damage;
	public static float mine_officer_starting_walkspeed;
	public static float mine_officer_starting_ROF;

	
	//officer stat increases per level defeated
	public static float mine_officer_health_increase;
	public static float mine_officer_damage_increase;
	public static float mine_officer_walkspeed_increase;
	public static float mine_officer_ROF_increase;
	
	//infantry starting values
	public static float mine_soldier_starting_health;
	public static float mine_soldier_starting_damage;
	public static float mine_soldier_starting_walkspeed;
	public static float mine_soldier_starting_ROF;
	public static float mine_soldier_starting_runspeed;
	
	//infantry stat increases per level defeated
	public static float mine_soldier_health_increase;
	public static float mine_soldier_damage_increase;
	public static float mine_soldier_walkspeed_increase;
	public static float mine_soldier_ROF_increase;
	public static float mine_soldier_runspeed_increase;
	
	//minefield cannon starting values
	public static float mine_cannon_starting_health;
	public static float mine_cannon_starting_damage;
	public static float mine_cannon_starting_walkspeed;
	public static float mine_cannon_starting_ROF;
	
	//cannon stat increases per level defeated
	public static float mine_cannon_health_increase;
	public static float mine_cannon_damage_increase;
	public static float mine_cannon_walkspeed_increase;
	public static float mine_cannon_ROF_increase;
	
	//minefield cavalry starting values
	public static float mine_cavalry_starting_health;
	public static float mine_cavalry_starting_damage;
	public static float mine_cavalry_starting_walkspeed;
	public static float mine_cavalry_starting_ROF;
	
	//cavalry stat increases per level defeated
	public static float mine_cavalry_health_increase;
	public static float mine_cavalry_damage_increase;
	public static float mine_cavalry_walkspeed_increase;
	public static float mine_cavalry_ROF_increase;
	
	//this is the prison ship
	public static float mine_ship_starting_health;
	/// <summary>
	/// The ship also carries a drop rate and its own increase. OnAwake sets neither of the mine
	/// ship's, and SetVars never reads them, so they stay zero unless other code writes them.
	/// </summary>
	public static float mine_ship_health_increase;
	public static float mine_ship_starting_damage;
	public static float mine_ship_damage_increase;
	public static float mine_ship_starting_walkspeed;
	public static float mine_ship_walkspeed_increase;
	public static float mine_ship_starting_ROF;
	public static float mine_ship_ROF_increase;
	public static float mine_ship_starting_droprate;
	public static float mine_ship_droprate_increase;
	
	//valley officer starting values
	public static float valley_officer_starting_health;
	/// <summary>
	/// OnAwake gives the valley set the same numbers as the mine set, so a change to one set does
	/// not carry over to the other.
	/// </summary>
	public static float valley_officer_starting_damage;
	public static float valley_officer_starting_walkspeed;
	public static float valley_officer_starting_ROF;

	
	//officer stat increases per level defeated
	public static float valley_officer_health_increase;
	public static float valley_officer_damage_increase;
	public static float valley_officer_walkspeed_increase;
	public static float valley_officer_ROF_increase;
	
	//infantry starting values
	public static float valley_soldier_starting_health;
	public static float valley_soldier_starting_damage;
	public static float valley_soldier_starting_walkspeed;
	public static float valley_soldier_starting_ROF;
	public static float valley_soldier_starting_runspeed;
	
	//infantry stat increases per level defeated
	public static float valley_soldier_health_increase;
	public static float valley_soldier_damage_increase;
	public static float valley_soldier_walkspeed_increase;
	public static float valley_soldier_ROF_increase;
	public static float valley_soldier_runspeed_increase;
	
	//valley cannon starting values
	public static float valley_cannon_starting_health;
	public static float valley_cannon_starting_damage;
	public static float valley_cannon_starting_walkspeed;
	public static float valley_cannon_starting_ROF;
	
	//cannon stat increases per level defeated
	public static float valley_cannon_health_increase;
	public static float valley_cannon_damage_increase;
	public static float valley_cannon_walkspeed_increase;
	public static float valley_cannon_ROF_increase;
	
	//valley cavalry starting values
	public static float valley_cavalry_starting_health;
	public static float valley_cavalry_starting_damage;
	public static float valley_cavalry_starting_walkspeed;
	public static float valley_cavalry_starting_ROF;
	
	//cavalry stat increases per level defeated
	public static float valley_cavalry_health_increase;
	public static float valley_cavalry_damage_increase;
	public static float valley_cavalry_walkspeed_increase;
	public static float valley_cavalry_ROF_increase;
	
	//the valley ship values
	public static float valley_ship_starting_health;
	public static float valley_ship_health_increase;
	public static float valley_ship_starting_damage;
	public static float valley_ship_damage_increase;
	public static float valley_ship_starting_walkspeed;
	public static float valley_ship_walkspeed_increase;
	public static float valley_ship_starting_ROF;
	public static float valley_ship_ROF_increase;
	public static float valley_ship_starting_droprate;
	public static float valley_ship_droprate_increase;
	
	//cross officer starting values
	public static float cross_officer_starting_health;
	/// <summary>
	/// Same numbers as the mine and valley sets in OnAwake, except cross soldier run speed, which
	/// is 4 instead of 3.5.
	/// </summary>
	public static float cross_officer_starting_damage;
	public static float cross_officer_starting_walkspeed;
	public static float cross_officer_starting_ROF;

	
	//officer stat increases per level defeated
	public static float cross_officer_health_increase;
	public static float cross_officer_damage_increase;
	public static float cross_officer_walkspeed_increase;
	public static float cross_officer_ROF_increase;
	
	//infantry starting values
	public static float cross_soldier_starting_health;
	public static float cross_soldier_starting_damage;
	public static float cross_soldier_starting_walkspeed;
	public static float cross_soldier_starting_ROF;
	public static float cross_soldier_starting_runspeed;
	
	//infantry stat increases per level defeated
	public static float cross_soldier_health_increase;
	public static float cross_soldier_damage_increase;
	public static float cross_soldier_walkspeed_increase;
	public static float cross_soldier_ROF_increase;
	public static float cross_soldier_runspeed_increase;
	
	//cross cannon starting values
	public static float cross_cannon_starting_health;
	public static float cross_cannon_starting_damage;
	public static float cross_cannon_starting_walkspeed;
	public static float cross_cannon_starting_ROF;
	
	//cannon stat increases per level defeated
	public static float cross_cannon_health_increase;
	public static float cross_cannon_damage_increase;
	public static float cross_cannon_walkspeed_increase;
	public static float cross_cannon_ROF_increase;
	
	//cross cavalry starting values
	public static float cross_cavalry_starting_health;
	public static float cross_cavalry_starting_damage;
	public static float cross_cavalry_starting_walkspeed;
	public static float cross_cavalry_starting_ROF;
	
	//cavalry stat increases per level defeated
	public static float cross_cavalry_health_increase;
	public static float cross_cavalry_damage_increase;
	public static float cross_cavalry_walkspeed_increase;
	public static float cross_cavalry_ROF_increase;
	
	//the cross ship values
	public static float cross_ship_starting_health;
	public static float cross_ship_starting_damage;
	public static float cross_ship_starting_walkspeed;
	public static float cross_ship_starting_ROF;
	public static float cross_ship_starting_droprate;
	public static float cross_ship_health_increase;
	public static float cross_ship_damage_increase;
	public static float cross_ship_walkspeed_increase;
	public static float cross_ship_ROF_increase;
	public static float cross_ship_droprate_increase;
	
	//harbour officer starting values
	public static float harb_officer_starting_health;
	/// <summary>
	/// Harb has officer, soldier, boat, cannon and ship fields but no cavalry fields.
	/// </summary>
	public static float harb_officer_starting_damage;
	public static float harb_officer_starting_walkspeed;
	public static float harb_officer_starting_ROF;

	
	//officer stat increases per level defeated
	public static float harb_officer_health_increase;
	public static float harb_officer_damage_increase;
	public static float harb_officer_walkspeed_increase;
	public static float harb_officer_ROF_increase;
	
	//infantry starting values
	public static float harb_soldier_starting_health;
	public static float harb_soldier_starting_damage;
	public static float harb_soldier_starting_walkspeed;
	public static float harb_soldier_starting_ROF;
	public static float harb_soldier_starting_runspeed;
	
	//the high end boat shield
	public static float harb_boat_starting_health;
	/// <summary>
	/// The boat carries only health and walk speed, and unlike the other units its walk speed has a
	/// nonzero increase of 0.05 in OnAwake.
	/// </summary>
	public static float harb_boat_health_increase;
	public static float harb_boat_starting_walkspeed;
	public static float harb_boat_walkspeed_increase;
	
	//infantry stat increases per level defeated
	public static float harb_soldier_health_increase;
	public static float harb_soldier_damage_increase;
	public static float harb_soldier_walkspeed_increase;
	public static float harb_soldier_ROF_increase;
	public static float harb_soldier_runspeed_increase;
	
	//harbour cannon starting values
	public static float harb_cannon_starting_health;
	/// <summary>
	/// Neither OnAwake nor SetVars assigns any harb cannon field, so these four and their increases
	/// stay at zero unless other code sets them.
	/// </summary>
	public static float harb_cannon_starting_damage;
	public static float harb_cannon_starting_walkspeed;
	public static float harb_cannon_starting_ROF;
	
	//cannon stat increases per level defeated
	public static float harb_cannon_health_increase;
	public static float harb_cannon_damage_increase;
	public static float harb_cannon_walkspeed_increase;
	public static float harb_cannon_ROF_increase;
	
	//harbour ship
	public static float harb_ship_starting_health;
	public static float harb_ship_starting_damage;
	public static float harb_ship_starting_walkspeed;
	public static float harb_ship_starting_ROF;
	public static float harb_ship_starting_droprate;

	
	//ship stat increases per level defeated
	public static float harb_ship_health_increase;
	public static float harb_ship_damage_increase;
	public static float harb_ship_walkspeed_increase;
	public static float harb_ship_ROF_increase;
	public static float harb_ship_droprate_increase;
	
	//shark officer starting values
	public static float shark_officer_starting_health;
	/// <summary>
	/// Officer values match the other sets. Shark soldiers start with walk speed 4 rather than 1.9.
	/// </summary>
	public static float shark_officer_starting_damage;
	public static float shark_officer_starting_walkspeed;
	public static float shark_officer_starting_ROF;

	
	//officer stat increases per level defeated
	public static float shark_officer_health_increase;
	public static float shark_officer_damage_increase;
	public static float shark_officer_walkspeed_increase;
	public static float shark_officer_ROF_increase;
	
	//infantry starting values
	public static float shark_soldier_starting_health;
	public static float shark_soldier_starting_damage;
	public static float shark_soldier_starting_walkspeed;
	public static float shark_soldier_starting_ROF;
	public static float shark_soldier_starting_runspeed;
	
	//the high end boat shield
	public static float shark_boat_starting_health;
	public static float shark_boat_health_increase;
	public static float shark_boat_starting_walkspeed;
	public static float shark_boat_walkspeed_increase;
	
	//infantry stat increases per level defeated
	public static float shark_soldier_health_increase;
	public static float shark_soldier_damage_increase;
	public static float shark_soldier_walkspeed_increase;
	public static float shark_soldier_ROF_increase;
	public static float shark_soldier_runspeed_increase;
	
	//shark cannon starting values
	public static float shark_cannon_starting_health;
	/// <summary>
	/// As with harb cannon, no shark cannon field is assigned in OnAwake or SetVars, so all eight
	/// stay zero unless set elsewhere.
	/// </summary>
	public static float shark_cannon_starting_damage;
	public static float shark_cannon_starting_walkspeed;
	public static float shark_cannon_starting_ROF;
	
	//cannon stat increases per level defeated
	public static float shark_cannon_health_increase;
	public static float shark_cannon_damage_increase;
	public static float shark_cannon_walkspeed_increase;
	public static float shark_cannon_ROF_increase;
	
	//shark ship
	public static float shark_ship_starting_health;
	public static float shark_ship_starting_damage;
	public static float shark_ship_starting_walkspeed;
	public static float shark_ship_starting_ROF;
	public static float shark_ship_starting_droprate;

	
	//ship stat increases per level defeated
	public static float shark_ship_health_increase;
	public static float shark_ship_damage_increase;
	public static float shark_ship_walkspeed_increase;
	public static float shark_ship_ROF_increase;
	public static float shark_ship_droprate_increase;
	
	/*it's a user experience test, default = 1 test A = no boat shield
	test B = boat shield*/
	public static int userGroup = 1;

	/// <summary>
	/// Writes fresh-start values for every saved key, reads them straight back into the matching
	/// fields, then resets the four cannon stats to their defaults so they agree with the level 0
	/// that was just stored. Total health, health pack gain, prices and enemy stats are left alone.
	/// </summary>
	public static void Reset()
	{
		PlayerPrefs.SetInt("cannonCoins", 0);
		PlayerPrefs.SetInt("deflevel", 0);
		PlayerPrefs.SetInt("canlevel", 0);
		PlayerPrefs.SetInt("roflevel", 0);
		PlayerPrefs.SetInt("radlevel", 0);
		PlayerPrefs.SetInt("healthpacks", 0);
		// 5000 matches the amount OnAwake gives when the saved ammo is 0, so a reset player gets
		// the same ammo as one who skipped the tutorial.
		PlayerPrefs.SetInt("ammoamount", 5000);
		PlayerPrefs.SetInt("mortaramount", 0);
		PlayerPrefs.SetInt("iszoom", 0);

		// GetInt here returns the value just written by SetInt, so each field ends equal to its
		// stored key: coins 0, levels 0, ammo 5000.
		player_cannon_coins = PlayerPrefs.GetInt("cannonCoins");
		player_defence_reduction_level = PlayerPrefs.GetInt("deflevel");
		player_cannon_damage_level = PlayerPrefs.GetInt("canlevel");
		player_rof_level = PlayerPrefs.GetInt("roflevel");
		player_explosion_radius_level = PlayerPrefs.GetInt("radlevel");
		player_health_pack_amount = PlayerPrefs.GetInt("healthpacks");
		player_ammo_amount = PlayerPrefs.GetInt("ammoamount");
		player_mortar_amount = PlayerPrefs.GetInt("mortaramount");
		player_zoom_unlock = PlayerPrefs.GetInt("iszoom");
		//need to make sure that the current values for the upgrades have been reloaded
		player_explosion_damage_current = player_explosion_damage_default;
		player_explosion_radius_current = player_explosion_radius_default;
		player_ROF_current = player_ROF_default;
		player_defence_current = player_defence_default;
	}
			
	//this has to be isolated, because if it's not when the cannon gets upgraded,
	//the player health increases with each upgrade
	public static void StartGame()
	{
		// Takes the default as it stands: 3000 after OnAwake, or whatever SetVars last set. The
		// health tiers play no part here.
		player_total_health_current = player_total_health_default;//reset total health
	}
		
		/// <summary>
		/// All the hard-coded balance numbers sit in this method, so changing one here changes it
		/// for every launch unless SetVars later replaces it.
		/// </summary>
		public static void OnAwake()//this initializes everything once
		{
			// isAwake is set only at the end of this block. If anything throws partway through,
			// the flag stays false and the next call starts again from the top.
			if(isAwake == false)//don't even fucking think about running this again!
			{					
				// GetInt returns 0 for a key that has never been written, so a fresh install
				// starts with no coins.
				player_cannon_coins = PlayerPrefs.GetInt("cannonCoins");
				// The levels and counts are zeroed here and then overwritten from PlayerPrefs
				// below. A fresh install ends at 0 either way, because an unwritten key reads as
				// 0.
				player_defence_reduction_level = 0;
				player_cannon_damage_level = 0;
				player_rof_level = 0;
				player_explosion_radius_level = 0;
				player_health_pack_amount = 0;
				// Only this line and SetVars set the health pack gain; Reset leaves it unchanged.
				player_health_pack_gain = 250;
					
				player_mortar_amount = 0;
				player_zoom_unlock = 0;
					
				player_defence_reduction_level = PlayerPrefs.GetInt("deflevel");
				player_cannon_damage_level = PlayerPrefs.GetInt("canlevel");
				player_rof_level = PlayerPrefs.GetInt("roflevel");
				player_explosion_radius_level = PlayerPrefs.GetInt("radlevel");
				player_health_pack_amount = PlayerPrefs.GetInt("healthpacks");
				player_ammo_amount = PlayerPrefs.GetInt("ammoamount");
				// A stored 0 is read as the tutorial having been skipped. Examples: saved 0
				// becomes 5000; saved 40 becomes 200; saved 150 is kept as it is. A negative value
				// also falls into the second branch and becomes 200.
				if(player_ammo_amount == 0)//this is if they skip the tutorial
				{
					player_ammo_amount = 5000;
				}
				else if(player_ammo_amount < 100)//in the tutorial then answer every ball,all cannons are fired from ball 11
				{
					// Values from 1 to 99 become 200, which moves a player out of the tutorial's
					// low ammo count. The adjusted value is not written back to PlayerPrefs.
					player_ammo_amount = 200;//they'll have 205 total after the tutorial
				}
				player_mortar_amount = PlayerPrefs.GetInt("mortaramount");
				player_zoom_unlock = PlayerPrefs.GetInt("iszoom");
				
				//cost of each upgrade
				defence_level_cost_one = 200;
				defence_level_cost_two = 400;
				defence_level_cost_three = 750;
				defence_level_cost_four = 1250;
				
				//cost of each upgrade
				cannon_level_cost_one = 200;
				cannon_level_cost_two = 400;
				cannon_level_cost_three = 750;
				cannon_level_cost_four = 1250;
				
				//cost of each upgrade
				rof_level_cost_one = 200;
				rof_level_cost_two = 400;
				rof_level_cost_three = 750;
				rof_level_cost_four = 1250;
				
				//cost of each upgrade
				exprad_level_cost_one = 200;
				exprad_level_cost_two = 400;
				exprad_level_cost_three = 750;
				exprad_level_cost_four = 1250;
				
				//cost of each additional item await
				healthpack_cost = 25;
				ammo_cost = 75;
				mortar_cost = 50;
				zoom_cost = 250;
				
				// The chained assignment sets both default and current health to 3000 in one step,
				// so a StartGame call right after returns the same 3000.
				player_total_health_current = player_total_health_default = 3000f;
				
				// Each tier is the default times one plus the percentage, giving 3300, 3600, 3900
				// and 4200 for a 3000 default.
				player_total_health_inc_one = (player_total_health_default * 0.10f) + player_total_health_default;//+10% on the default
				player_total_health_inc_two = (player_total_health_default * 0.20f) + player_total_health_default;//+20% on the default
				player_total_health_inc_three = (player_total_health_default * 0.30f) + player_total_health_default;//+30% on the default
				player_total_health_inc_four = (player_total_health_default * 0.40f) + player_total_health_default;//+40% on the default
				
				// The damage tiers below depend on this line running first.
				player_explosion_damage_default = 100f;
				
				// With a default of 100 the damage tiers come out at 125, 150, 175 and 200.
				player_explosion_damage_inc_one = (player_explosion_damage_default * 0.25f) + player_explosion_damage_default;//+25% on the default
				player_explosion_damage_inc_two = (player_explosion_damage_default * 0.50f) + player_explosion_damage_default;//+50% on the default
				player_explosion_damage_inc_three = (player_explosion_damage_default * 0.75f) + player_explosion_damage_default;//+75% on the default
				player_explosion_damage_inc_four = (player_explosion_damage_default * 1.00f) + player_explosion_damage_default;//+100% on the default
				
				// The loaded level selects the tier. For example, canlevel 3 selects 175. A level
				// outside 0 to 4 matches no case, so the current damage keeps its prior value,
				// which is zero on a first run.
				switch(player_cannon_damage_level)//handles default exp damage
				{
					case 0:
						player_explosion_damage_current = player_explosion_damage_default;
						break;
					case 1:
						player_explosion_damage_current = player_explosion_damage_inc_one;
						break;
					case 2:
						player_explosion_damage_current = player_explosion_damage_inc_two;
						break;
					case 3:
						player_explosion_damage_current = player_explosion_damage_inc_three;
						break;
					case 4:
						player_explosion_damage_current = player_explosion_damage_inc_four;
						break;
				}
				
				// The radius tiers are fixed numbers rather than values computed from this
				// default.
				player_explosion_radius_default = 10f;
				
				player_explosion_radius_inc_one = 12f;//+20% on the default
				player_explosion_radius_inc_two = 14f;//+40% on the default
				player_explosion_radius_inc_three = 16f;// +60% on the default
				player_explosion_radius_inc_four = 18f;//+80% on the default
				
				// Works like the damage switch: radlevel 2 gives a radius of 14, and an
				// out-of-range level leaves the current radius unchanged.
				switch(player_explosion_radius_level)//handles default exp radius
				{
					case 0:
						player_explosion_radius_current = player_explosion_radius_default;
						break;
					case 1:
						player_explosion_radius_current = player_explosion_radius_inc_one;
						break;
					case 2:
						player_explosion_radius_current = player_explosion_radius_inc_two;
						break;
					case 3:
						player_explosion_radius_current = player_explosion_radius_inc_three;
						break;
					case 4:
						player_explosion_radius_current = player_explosion_radius_inc_four;
						break;
				}
					
				// The ROF tiers are fixed numbers that fall below this default of 1.
				player_ROF_default = 1f;
				
				player_ROF_inc_one = 0.9f;//-10% on the default
				player_ROF_inc_two = 0.8f;//-20% on the default
				player_ROF_inc_three = 0.7f;//-30% on the default
				player_ROF_inc_four = 0.6f;//-40% on the default
				
				// roflevel 4 gives 0.6. This is the only code in the class that sets the ROF tier,
				// because SetVars does not touch ROF.
				switch(player_rof_level)//handles default rof
				{
					case 0:
						player_ROF_current = player_ROF_default;
						break;
					case 1:
						player_ROF_current = player_ROF_inc_one;
						break;
					case 2:
						player_ROF_current = player_ROF_inc_two;
						break;
					case 3:
						player_ROF_current = player_ROF_inc_three;
						break;
					case 4:
						player_ROF_current = player_ROF_inc_four;
						break;
				}

				// The defence tiers are fixed numbers that fall below this default of 1.
				player_defence_default = 1f;
				
				player_defence_inc_one = 0.95f;//-5% on the default
				player_defence_inc_two = 0.9f;//-10% on the default
				player_defence_inc_three = 0.85f;//-15% on the default
				player_defence_inc_four = 0.8f;//-20% on the default
				
				// deflevel 1 gives 0.95. A level outside 0 to 4 keeps the prior current defence,
				// as in the other switches.
				switch(player_defence_reduction_level)//handles default defence reduction
				{
					case 0:
						player_defence_current = player_defence_default;
						break;
					case 1:
						player_defence_current = player_defence_inc_one;
						break;
					case 2:
						player_defence_current = player_defence_inc_two;
						break;
					case 3:
						player_defence_current = player_defence_inc_three;
						break;
					case 4:
						player_defence_current = player_defence_inc_four;
						break;
				}
				
				//these are the official values
				mine_officer_starting_health = 150;
				// The mine stats set the pattern the other sets follow: health and damage each
				// have an increase of 0.05, and walk speed and ROF have 0.
				mine_officer_health_increase = 0.05f;
				mine_officer_starting_damage = 5;
				mine_officer_damage_increase = 0.05f;
				mine_officer_starting_walkspeed = 1.9f;
				mine_officer_walkspeed_increase = 0;
				mine_officer_starting_ROF = 5;
				mine_officer_ROF_increase = 0;
				
				mine_soldier_starting_health = 100;
				mine_soldier_health_increase = 0.05f;
				mine_soldier_starting_damage = 5;
				mine_soldier_damage_increase = 0.05f;
				mine_soldier_starting_walkspeed = 1.9f;
				mine_soldier_walkspeed_increase = 0;
				mine_soldier_starting_ROF = 1;
				mine_soldier_ROF_increase = 0;
				mine_soldier_starting_runspeed = 3.5f;
				mine_soldier_runspeed_increase = 0;
				
				// The cannon's damage starts at 100, far above the officer's and soldier's 5. Its
				// ROF starts at 10.
				mine_cannon_starting_health = 100;
				mine_cannon_health_increase = 0.05f;
				mine_cannon_starting_damage = 100;
				mine_cannon_damage_increase = 0.05f;
				mine_cannon_starting_walkspeed = 1.9f;
				mine_cannon_walkspeed_increase = 0;
				mine_cannon_starting_ROF = 10;
				mine_cannon_ROF_increase = 0;
				
				// Cavalry starts with ROF 0 and walk speed 6. The increases follow the same 0.05
				// and 0 pattern as the other units.
				mine_cavalry_starting_health = 100;
				mine_cavalry_starting_damage = 50;
				mine_cavalry_starting_walkspeed = 6;
				mine_cavalry_starting_ROF = 0;
				mine_cavalry_health_increase = 0.05f;
				mine_cavalry_damage_increase = 0.05f;
				mine_cavalry_walkspeed_increase = 0;
				mine_cavalry_ROF_increase = 0;
				
				// Each valley value here repeats its mine counterpart exactly.
				valley_officer_starting_health = 150;
				valley_officer_health_increase = 0.05f;
				valley_officer_starting_damage = 5;
				valley_officer_damage_increase = 0.05f;
				valley_officer_starting_walkspeed = 1.9f;
				valley_officer_walkspeed_increase = 0;
				valley_officer_starting_ROF = 5;
				valley_officer_ROF_increase = 0;
				
				valley_soldier_starting_health = 100;
				valley_soldier_health_increase = 0.05f;
				valley_soldier_starting_damage = 5;
				valley_soldier_damage_increase = 0.05f;
				valley_soldier_starting_walkspeed = 1.9f;
				valley_soldier_walkspeed_increase = 0;
				valley_soldier_starting_ROF = 1;
				valley_soldier_ROF_increase = 0;
				valley_soldier_starting_runspeed = 3.5f;
				valley_soldier_runspeed_increase = 0;
				
				valley_cannon_starting_health = 100;
				valley_cannon_health_increase = 0.05f;
				valley_cannon_starting_damage = 100;
				valley_cannon_damage_increase = 0.05f;
				valley_cannon_starting_walkspeed = 1.9f;
				valley_cannon_walkspeed_increase = 0;
				valley_cannon_starting_ROF = 10;
				valley_cannon_ROF_increase = 0;
				
				valley_cavalry_starting_health = 100;
				valley_cavalry_starting_damage = 50;
				valley_cavalry_starting_walkspeed = 6;
				valley_cavalry_starting_ROF = 0;
				valley_cavalry_health_increase = 0.05f;
				valley_cavalry_damage_increase = 0.05f;
				valley_cavalry_walkspeed_increase = 0;
				valley_cavalry_ROF_increase = 0;
				
				// The cross values repeat the mine ones, apart from soldier run speed below.
				cross_officer_starting_health = 150;
				cross_officer_health_increase = 0.05f;
				cross_officer_starting_damage = 5;
				cross_officer_damage_increase = 0.05f;
				cross_officer_starting_walkspeed = 1.9f;
				cross_officer_walkspeed_increase = 0;
				cross_officer_starting_ROF = 5;
				cross_officer_ROF_increase = 0;
				
				cross_soldier_starting_health = 100;
				cross_soldier_health_increase = 0.05f;
				cross_soldier_starting_damage = 5;
				cross_soldier_damage_increase = 0.05f;
				cross_soldier_starting_walkspeed = 1.9f;
				cross_soldier_walkspeed_increase = 0;
				cross_soldier_starting_ROF = 1;
				cross_soldier_ROF_increase = 0;
				// Cross soldier run speed is 4, compared with 3.5 in the mine and valley sets.
				cross_soldier_starting_runspeed = 4f;//fuck off cavalry
				cross_soldier_runspeed_increase = 0;
				
				cross_cannon_starting_health = 100;
				cross_cannon_health_increase = 0.05f;
				cross_cannon_starting_damage = 100;
				cross_cannon_damage_increase = 0.05f;
				cross_cannon_starting_walkspeed = 1.9f;
				cross_cannon_walkspeed_increase = 0;
				cross_cannon_starting_ROF = 10;
				cross_cannon_ROF_increase = 0;
				
				cross_cavalry_starting_health = 100;
				cross_cavalry_starting_damage = 50;
				cross_cavalry_starting_walkspeed = 6;
				cross_cavalry_starting_ROF = 0;
				cross_cavalry_health_increase = 0.05f;
				cross_cavalry_damage_increase = 0.05f;
				cross_cavalry_walkspeed_increase = 0;
				cross_cavalry_ROF_increase = 0;
				
				// The harb block sets officer, soldier, ship and boat values; no harb cannon value
				// is set here.
				harb_officer_starting_health = 150;
				harb_officer_health_increase = 0.05f;
				harb_officer_starting_damage = 5;
				harb_officer_damage_increase = 0.05f;
				harb_officer_starting_walkspeed = 1.9f;
				harb_officer_walkspeed_increase = 0;
				harb_officer_starting_ROF = 5;
				harb_officer_ROF_increase = 0;
				
				harb_soldier_starting_health = 100;
				harb_soldier_health_increase = 0.05f;
				harb_soldier_starting_damage = 5;
				harb_soldier_damage_increase = 0.05f;
				harb_soldier_starting_walkspeed = 1.9f;
				harb_soldier_walkspeed_increase = 0;
				harb_soldier_starting_ROF = 1;
				harb_soldier_ROF_increase = 0;
				harb_soldier_starting_runspeed = 4f;
				harb_soldier_runspeed_increase = 0;
				
				// The harb ship starts at 1000 health and 100 damage. Its drop rate also carries a
				// 0.05 increase.
				harb_ship_starting_health = 1000;
				harb_ship_health_increase = 0.05f;
				harb_ship_starting_damage = 100;
				harb_ship_damage_increase = 0.05f;
				harb_ship_starting_walkspeed = 6;
				harb_ship_walkspeed_increase = 0;
				harb_ship_starting_ROF = 1;
				harb_ship_ROF_increase = 0;
				// Starting drop rate is 20, compared with 6000 for the shark ship further down.
				harb_ship_starting_droprate = 20;
				harb_ship_droprate_increase = 0.05f;

				// The boat's walk speed increase is nonzero, unlike the walk speed increase of
				// every other unit set here.
				harb_boat_starting_health = 150;
				harb_boat_health_increase = 0.05f;
				harb_boat_starting_walkspeed = 2;
				harb_boat_walkspeed_increase = 0.05f;
				
				//this is the shark stuff
				shark_officer_starting_health = 150;
				// The shark block sets officer, soldier, ship and boat values but no shark cannon
				// values.
				shark_officer_health_increase = 0.05f;
				shark_officer_starting_damage = 5;
				shark_officer_damage_increase = 0.05f;
				shark_officer_starting_walkspeed = 1.9f;
				shark_officer_walkspeed_increase = 0;
				shark_officer_starting_ROF = 5;
				shark_officer_ROF_increase = 0;
				
				shark_soldier_starting_health = 100;
				shark_soldier_health_increase = 0.05f;
				shark_soldier_starting_damage = 5;
				shark_soldier_damage_increase = 0.05f;
				// Shark soldiers walk at 4, the same as their run speed; every other soldier set
				// walks at 1.9.
				shark_soldier_starting_walkspeed = 4;
				shark_soldier_walkspeed_increase = 0;
				shark_soldier_starting_ROF = 1;
				shark_soldier_ROF_increase = 0;
				shark_soldier_starting_runspeed = 4f;
				shark_soldier_runspeed_increase = 0;
				
				// The shark ship starts at 2000 health, double the harb ship's 1000.
				shark_ship_starting_health = 2000;
				shark_ship_health_increase = 0.05f;
				shark_ship_starting_damage = 100;
				shark_ship_damage_increase = 0.05f;
				shark_ship_starting_walkspeed = 6;
				shark_ship_walkspeed_increase = 0;
				shark_ship_starting_ROF = 1;
				shark_ship_ROF_increase = 0;
				// 6000 is three hundred times the harb ship's starting drop rate of 20.
				shark_ship_starting_droprate = 6000;
				shark_ship_droprate_increase = 0.05f;

				// Same boat numbers as the harb set.
				shark_boat_starting_health = 150;
				shark_boat_health_increase = 0.05f;
				shark_boat_starting_walkspeed = 2;
				shark_boat_walkspeed_increase = 0.05f;
											
				// This is set last, so the flag only marks a load that ran to the end without
				// error.
				isAwake = true;//they no longer have to redo this
			}
	}
	
	/*this sets the variables to what ever it's read from the database
	this is edit friendly, so if the varibles needed changing I can change
	it from the web interface then boom it's done no amendments of the
	source code vrequired*/
	
	public static void SetVars(string json)// handles the current varibles
	{
		// OnAwake overwrites all these fields with hard-coded values on its first run, so SetVars
		// has to be called after OnAwake for the server values to stay. An empty top-level object
		// runs the loop zero times and changes nothing.
		Hashtable varSets = MiniJsonExtensions.hashtableFromJson (json);
		// Each top-level entry's value is cast to Hashtable, which throws InvalidCastException if
		// it is not one. Every entry assigns the same fields, so with several entries the one
		// enumerated last wins, and Hashtable enumeration order is not defined.
		foreach (DictionaryEntry entry in varSets) {
			// A missing key makes vars[...] return null, and the ToString call then throws a
			// NullReferenceException. Fields assigned before the failure keep their new values, so
			// a failed load can leave a mix of old and new values.
			Hashtable vars = (Hashtable)entry.Value;
			//upgrade awards (award bar)
			defence_level_cost_one = int.Parse(vars["defence_level_cost_one"].ToString());
			defence_level_cost_two = int.Parse(vars["defence_level_cost_two"].ToString());
			defence_level_cost_three = int.Parse(vars["defence_level_cost_three"].ToString());
			defence_level_cost_four = int.Parse(vars["defence_level_cost_four"].ToString());

			cannon_level_cost_one = int.Parse(vars["cannon_level_cost_one"].ToString());
			cannon_level_cost_two = int.Parse(vars["cannon_level_cost_two"].ToString());
			cannon_level_cost_three = int.Parse(vars["cannon_level_cost_three"].ToString());
			cannon_level_cost_four = int.Parse(vars["cannon_level_cost_four"].ToString());

			rof_level_cost_one = int.Parse(vars["rof_level_cost_one"].ToString());
			rof_level_cost_two = int.Parse(vars["rof_level_cost_two"].ToString());
			rof_level_cost_three = int.Parse(vars["rof_level_cost_three"].ToString());
			rof_level_cost_four = int.Parse(vars["rof_level_cost_four"].ToString());

			exprad_level_cost_one = int.Parse(vars["exprad_level_cost_one"].ToString());
			exprad_level_cost_two = int.Parse(vars["exprad_level_cost_two"].ToString());
			exprad_level_cost_three = int.Parse(vars["exprad_level_cost_three"].ToString());
			exprad_level_cost_four = int.Parse(vars["exprad_level_cost_four"].ToString());

			healthpack_cost = int.Parse(vars["healthpack_cost"].ToString());
			ammo_cost = int.Parse(vars["ammo_cost"].ToString());
			mortar_cost = int.Parse(vars["mortar_cost"].ToString());
			zoom_cost = int.Parse(vars["zoom_cost"].ToString());


			//player stats
			player_health_pack_gain = float.Parse(vars["player_health_pack_gain"].ToString());

			
			// Current health is set directly from the server value here. A later StartGame
			// replaces it with the default read on the next line.
			player_total_health_current = float.Parse(vars["player_total_health_current"].ToString());
			player_total_health_default = float.Parse(vars["player_total_health_default"].ToString());

			// The health tiers are replaced, but no current health is chosen from them by level,
			// unlike damage, radius and defence below.
			player_total_health_inc_one = float.Parse(vars["player_total_health_inc_one"].ToString());
			player_total_health_inc_two = float.Parse(vars["player_total_health_inc_two"].ToString());
			player_total_health_inc_three = float.Parse(vars["player_total_health_inc_three"].ToString());
			player_total_health_inc_four = float.Parse(vars["player_total_health_inc_four"].ToString());

			// The default and tier values are replaced, and each current value is picked again
			// for the saved level (0 to 4, as OnAwake does), so the server's tiers apply at once.
			player_explosion_damage_default = float.Parse(vars["player_explosion_damage_default"].ToString());

			player_explosion_damage_inc_one = float.Parse(vars["player_explosion_damage_inc_one"].ToString());
			player_explosion_damage_inc_two = float.Parse(vars["player_explosion_damage_inc_two"].ToString());
			player_explosion_damage_inc_three = float.Parse(vars["player_explosion_damage_inc_three"].ToString());
			player_explosion_damage_inc_four = float.Parse(vars["player_explosion_damage_inc_four"].ToString());
			// The array lists the default and the tiers in level order, so index equals level. For
			// example, canlevel 3 takes inc_three, which is 175 under OnAwake's values.
			float[] damageTiers = {player_explosion_damage_default, player_explosion_damage_inc_one, player_explosion_damage_inc_two, player_explosion_damage_inc_three, player_explosion_damage_inc_four};
			// The bounds check matches the switch in OnAwake: a level outside 0 to 4 leaves the
			// current damage as it was, instead of throwing IndexOutOfRangeException.
			if(player_cannon_damage_level >= 0 && player_cannon_damage_level < damageTiers.Length)
				player_explosion_damage_current = damageTiers[player_cannon_damage_level];
			
			player_explosion_radius_default = float.Parse(vars["player_explosion_radius_default"].ToString());

			player_explosion_radius_inc_one = float.Parse(vars["player_explosion_radius_inc_one"].ToString());
			player_explosion_radius_inc_two = float.Parse(vars["player_explosion_radius_inc_two"].ToString());
			player_explosion_radius_inc_three = float.Parse(vars["player_explosion_radius_inc_three"].ToString());
			player_explosion_radius_inc_four = float.Parse(vars["player_explosion_radius_inc_four"].ToString());
			// radlevel indexes the same way: level 0 takes the server default and level 4 takes
			// inc_four.
			float[] radiusTiers = {player_explosion_radius_default, player_explosion_radius_inc_one, player_explosion_radius_inc_two, player_explosion_radius_inc_three, player_explosion_radius_inc_four};
			if(player_explosion_radius_level >= 0 && player_explosion_radius_level < radiusTiers.Length)
				player_explosion_radius_current = radiusTiers[player_explosion_radius_level];
			
			// No fire-rate (ROF) values are read anywhere in this method, so they keep what
			// OnAwake set.
			player_defence_default = float.Parse(vars["player_defence_default"].ToString());
			
			player_defence_inc_one = float.Parse(vars["player_defence_inc_one"].ToString());
			player_defence_inc_two = float.Parse(vars["player_defence_inc_two"].ToString());
			player_defence_inc_three = float.Parse(vars["player_defence_inc_three"].ToString());
			player_defence_inc_four = float.Parse(vars["player_defence_inc_four"].ToString());
			// Defence is indexed by deflevel. Its range check keeps an out-of-range level from
			// throwing and leaves the current defence as it was.
			float[] defenceTiers = {player_defence_default, player_defence_inc_one, player_defence_inc_two, player_defence_inc_three, player_defence_inc_four};
			if(player_defence_reduction_level >= 0 && player_defence_reduction_level < defenceTiers.Length)
				player_defence_current = defenceTiers[player_defence_reduction_level];
			
			//officer stat starting values
			mine_officer_starting_health = float.Parse(vars["mine_officer_starting_health"].ToString());
			// float.Parse uses the device's current culture, so decimal text has to use that
			// culture's decimal separator to parse as intended.
			mine_officer_health_increase = float.Parse(vars["mine_officer_health_increase"].ToString());
			
			mine_officer_starting_damage = float.Parse(vars["mine_officer_starting_damage"].ToString());
			mine_officer_damage_increase = float.Parse(vars["mine_officer_damage_increase"].ToString());
			
			mine_officer_starting_walkspeed = float.Parse(vars["mine_officer_starting_walkspeed"].ToString());
			mine_officer_walkspeed_increase = float.Parse(vars["mine_officer_walkspeed_increase"].ToString());
			
			mine_officer_starting_ROF = float.Parse(vars["mine_officer_starting_ROF"].ToString());
			mine_officer_ROF_increase = float.Parse(vars["mine_officer_ROF_increase"].ToString());
			
			//infantry stat starting values
			mine_soldier_starting_health = float.Parse(vars["mine_soldier_starting_health"].ToString());
			mine_soldier_health_increase = float.Parse(vars["mine_soldier_health_increase"].ToString());
			
			mine_soldier_starting_damage = float.Parse(vars["mine_soldier_starting_damage"].ToString());
			mine_soldier_damage_increase = float.Parse(vars["mine_soldier_damage_increase"].ToString());
			
			mine_soldier_starting_walkspeed = float.Parse(vars["mine_soldier_starting_walkspeed"].ToString());
			mine_soldier_walkspeed_increase = float.Parse(vars["mine_soldier_walkspeed_increase"].ToString());
			
			mine_soldier_starting_ROF = float.Parse(vars["mine_soldier_starting_ROF"].ToString());
			mine_soldier_ROF_increase = float.Parse(vars["mine_soldier_ROF_increase"].ToString());
			
			mine_soldier_starting_runspeed = float.Parse(vars["mine_soldier_starting_runspeed"].ToString());
			mine_soldier_runspeed_increase = float.Parse(vars["mine_soldier_runspeed_increase"].ToString());
			
			//cannon stat starting values
			mine_cannon_starting_health = float.Parse(vars["mine_cannon_starting_health"].ToString());
			mine_cannon_health_increase = float.Parse(vars["mine_cannon_health_increase"].ToString());
			
			mine_cannon_starting_damage = float.Parse(vars["mine_cannon_starting_damage"].ToString());
			mine_cannon_damage_increase = float.Parse(vars["mine_cannon_damage_increase"].ToString());
			
			mine_cannon_starting_walkspeed = float.Parse(vars["mine_cannon_starting_walkspeed"].ToString());
			mine_cannon_walkspeed_increase = float.Parse(vars["mine_cannon_walkspeed_increase"].ToString());
			
			mine_cannon_starting_ROF = float.Parse(vars["mine_cannon_starting_ROF"].ToString());
			mine_cannon_ROF_increase = float.Parse(vars["mine_cannon_ROF_increase"].ToString());
			
			//cavalry stat starting values
			mine_cavalry_starting_health = float.Parse(vars["mine_cavalry_starting_health"].ToString());
			
			// The cavalry fields are read in a different order from the officer block; since every
			// read is independent, the order has no effect.
			mine_cavalry_starting_damage = float.Parse(vars["mine_cavalry_starting_damage"].ToString());
			
			mine_cavalry_starting_walkspeed = float.Parse(vars["mine_cavalry_starting_walkspeed"].ToString());
			
			mine_cavalry_starting_ROF = float.Parse(vars["mine_cavalry_starting_ROF"].ToString());
			
			mine_cavalry_health_increase = float.Parse(vars["mine_cavalry_health_increase"].ToString());
			
			mine_cavalry_damage_increase = float.Parse(vars["mine_cavalry_damage_increase"].ToString());
			
			mine_cavalry_walkspeed_increase = float.Parse(vars["mine_cavalry_walkspeed_increase"].ToString());
			
			mine_cavalry_ROF_increase = float.Parse(vars["mine_cavalry_ROF_increase"].ToString());
			
			//officer stat starting values
			valley_officer_starting_health = float.Parse(vars["valley_officer_starting_health"].ToString());
			// The valley keys are the same as the mine keys with the prefix swapped, and the JSON
			// must contain every one of them.
			valley_officer_health_increase = float.Parse(vars["valley_officer_health_increase"].ToString());
			
			valley_officer_starting_damage = float.Parse(vars["valley_officer_starting_damage"].ToString());
			valley_officer_damage_increase = float.Parse(vars["valley_officer_damage_increase"].ToString());
			
			valley_officer_starting_walkspeed = float.Parse(vars["valley_officer_starting_walkspeed"].ToString());
			valley_officer_walkspeed_increase = float.Parse(vars["valley_officer_walkspeed_increase"].ToString());
			
			valley_officer_starting_ROF = float.Parse(vars["valley_officer_starting_ROF"].ToString());
			valley_officer_ROF_increase = float.Parse(vars["valley_officer_ROF_increase"].ToString());
			
			//infantry stat starting values
			valley_soldier_starting_health = float.Parse(vars["valley_soldier_starting_health"].ToString());
			valley_soldier_health_increase = float.Parse(vars["valley_soldier_health_increase"].ToString());
			
			valley_soldier_starting_damage = float.Parse(vars["valley_soldier_starting_damage"].ToString());
			valley_soldier_damage_increase = float.Parse(vars["valley_soldier_damage_increase"].ToString());
			
			valley_soldier_starting_walkspeed = float.Parse(vars["valley_soldier_starting_walkspeed"].ToString());
			valley_soldier_walkspeed_increase = float.Parse(vars["valley_soldier_walkspeed_increase"].ToString());
			
			valley_soldier_starting_ROF = float.Parse(vars["valley_soldier_starting_ROF"].ToString());
			valley_soldier_ROF_increase = float.Parse(vars["valley_soldier_ROF_increase"].ToString());
			
			valley_soldier_starting_runspeed = float.Parse(vars["valley_soldier_starting_runspeed"].ToString());
			valley_soldier_runspeed_increase = float.Parse(vars["valley_soldier_runspeed_increase"].ToString());
			
			//cannon stat starting values
			valley_cannon_starting_health = float.Parse(vars["valley_cannon_starting_health"].ToString());
			valley_cannon_health_increase = float.Parse(vars["valley_cannon_health_increase"].ToString());
			
			valley_cannon_starting_damage = float.Parse(vars["valley_cannon_starting_damage"].ToString());
			valley_cannon_damage_increase = float.Parse(vars["valley_cannon_damage_increase"].ToString());
			
			valley_cannon_starting_walkspeed = float.Parse(vars["valley_cannon_starting_walkspeed"].ToString());
			valley_cannon_walkspeed_increase = float.Parse(vars["valley_cannon_walkspeed_increase"].ToString());
			
			valley_cannon_starting_ROF = float.Parse(vars["valley_cannon_starting_ROF"].ToString());
			valley_cannon_ROF_increase = float.Parse(vars["valley_cannon_ROF_increase"].ToString());
			
			//cavalry stat starting values
			valley_cavalry_starting_health = float.Parse(vars["valley_cavalry_starting_health"].ToString());
			
			valley_cavalry_starting_damage = float.Parse(vars["valley_cavalry_starting_damage"].ToString());
			
			valley_cavalry_starting_walkspeed = float.Parse(vars["valley_cavalry_starting_walkspeed"].ToString());
			
			valley_cavalry_starting_ROF = float.Parse(vars["valley_cavalry_starting_ROF"].ToString());
			
			valley_cavalry_health_increase = float.Parse(vars["valley_cavalry_health_increase"].ToString());
			
			valley_cavalry_damage_increase = float.Parse(vars["valley_cavalry_damage_increase"].ToString());
			
			valley_cavalry_walkspeed_increase = float.Parse(vars["valley_cavalry_walkspeed_increase"].ToString());
			
			valley_cavalry_ROF_increase = float.Parse(vars["valley_cavalry_ROF_increase"].ToString());
			
			//officer stat starting values
			cross_officer_starting_health = float.Parse(vars["cross_officer_starting_health"].ToString());
			// The cross reads follow the same pattern, and soldier run speed is read like every
			// other stat.
			cross_officer_health_increase = float.Parse(vars["cross_officer_health_increase"].ToString());
			
			cross_officer_starting_damage = float.Parse(vars["cross_officer_starting_damage"].ToString());
			cross_officer_damage_increase = float.Parse(vars["cross_officer_damage_increase"].ToString());
			
			cross_officer_starting_walkspeed = float.Parse(vars["cross_officer_starting_walkspeed"].ToString());
			cross_officer_walkspeed_increase = float.Parse(vars["cross_officer_walkspeed_increase"].ToString());
			
			cross_officer_starting_ROF = float.Parse(vars["cross_officer_starting_ROF"].ToString());
			cross_officer_ROF_increase = float.Parse(vars["cross_officer_ROF_increase"].ToString());
			
			//infantry stat starting values
			cross_soldier_starting_health = float.Parse(vars["cross_soldier_starting_health"].ToString());
			cross_soldier_health_increase = float.Parse(vars["cross_soldier_health_increase"].ToString());
			
			cross_soldier_starting_damage = float.Parse(vars["cross_soldier_starting_damage"].ToString());
			cross_soldier_damage_increase = float.Parse(vars["cross_soldier_damage_increase"].ToString());
			
			cross_soldier_starting_walkspeed = float.Parse(vars["cross_soldier_starting_walkspeed"].ToString());
			cross_soldier_walkspeed_increase = float.Parse(vars["cross_soldier_walkspeed_increase"].ToString());
			
			cross_soldier_starting_ROF = float.Parse(vars["cross_soldier_starting_ROF"].ToString());
			cross_soldier_ROF_increase = float.Parse(vars["cross_soldier_ROF_increase"].ToString());
			
			cross_soldier_starting_runspeed = float.Parse(vars["cross_soldier_starting_runspeed"].ToString());
			cross_soldier_runspeed_increase = float.Parse(vars["cross_soldier_runspeed_increase"].ToString());
			
			//cannon stat starting values
			cross_cannon_starting_health = float.Parse(vars["cross_cannon_starting_health"].ToString());
			cross_cannon_health_increase = float.Parse(vars["cross_cannon_health_increase"].ToString());
			
			cross_cannon_starting_damage = float.Parse(vars["cross_cannon_starting_damage"].ToString());
			cross_cannon_damage_increase = float.Parse(vars["cross_cannon_damage_increase"].ToString());
			
			cross_cannon_starting_walkspeed = float.Parse(vars["cross_cannon_starting_walkspeed"].ToString());
			cross_cannon_walkspeed_increase = float.Parse(vars["cross_cannon_walkspeed_increase"].ToString());
			
			cross_cannon_starting_ROF = float.Parse(vars["cross_cannon_starting_ROF"].ToString());
			cross_cannon_ROF_increase = float.Parse(vars["cross_cannon_ROF_increase"].ToString());
			
			//cavalry stat starting values
			cross_cavalry_starting_health = float.Parse(vars["cross_cavalry_starting_health"].ToString());
			
			cross_cavalry_starting_damage = float.Parse(vars["cross_cavalry_starting_damage"].ToString());
			
			cross_cavalry_starting_walkspeed = float.Parse(vars["cross_cavalry_starting_walkspeed"].ToString());
			
			cross_cavalry_starting_ROF = float.Parse(vars["cross_cavalry_starting_ROF"].ToString());
			
			cross_cavalry_health_increase = float.Parse(vars["cross_cavalry_health_increase"].ToString());
			
			cross_cavalry_damage_increase = float.Parse(vars["cross_cavalry_damage_increase"].ToString());
			
			cross_cavalry_walkspeed_increase = float.Parse(vars["cross_cavalry_walkspeed_increase"].ToString());
			
			cross_cavalry_ROF_increase = float.Parse(vars["cross_cavalry_ROF_increase"].ToString());
			
			//officer stat starting values
			harb_officer_starting_health = float.Parse(vars["harb_officer_starting_health"].ToString());
			// No harb cavalry or harb cannon keys are read, so those values are never loaded from
			// JSON.
			harb_officer_health_increase = float.Parse(vars["harb_officer_health_increase"].ToString());
			
			harb_officer_starting_damage = float.Parse(vars["harb_officer_starting_damage"].ToString());
			harb_officer_damage_increase = float.Parse(vars["harb_officer_damage_increase"].ToString());
			
			harb_officer_starting_walkspeed = float.Parse(vars["harb_officer_starting_walkspeed"].ToString());
			harb_officer_walkspeed_increase = float.Parse(vars["harb_officer_walkspeed_increase"].ToString());
			
			harb_officer_starting_ROF = float.Parse(vars["harb_officer_starting_ROF"].ToString());
			harb_officer_ROF_increase = float.Parse(vars["harb_officer_ROF_increase"].ToString());
			
			//infantry stat starting values
			harb_soldier_starting_health = float.Parse(vars["harb_soldier_starting_health"].ToString());
			harb_soldier_health_increase = float.Parse(vars["harb_soldier_health_increase"].ToString());
			
			harb_soldier_starting_damage = float.Parse(vars["harb_soldier_starting_damage"].ToString());
			harb_soldier_damage_increase = float.Parse(vars["harb_soldier_damage_increase"].ToString());
			
			harb_soldier_starting_walkspeed = float.Parse(vars["harb_soldier_starting_walkspeed"].ToString());
			harb_soldier_walkspeed_increase = float.Parse(vars["harb_soldier_walkspeed_increase"].ToString());
			
			harb_soldier_starting_ROF = float.Parse(vars["harb_soldier_starting_ROF"].ToString());
			harb_soldier_ROF_increase = float.Parse(vars["harb_soldier_ROF_increase"].ToString());
			
			harb_soldier_starting_runspeed = float.Parse(vars["harb_soldier_starting_runspeed"].ToString());
			harb_soldier_runspeed_increase = float.Parse(vars["harb_soldier_runspeed_increase"].ToString());
			
			//ship stat starting values
			harb_ship_starting_health = float.Parse(vars["harb_ship_starting_health"].ToString());
			// The harb ship reads five start and increase pairs, including drop rate.
			harb_ship_health_increase = float.Parse(vars["harb_ship_health_increase"].ToString());
			
			harb_ship_starting_damage = float.Parse(vars["harb_ship_starting_damage"].ToString());
			harb_ship_damage_increase = float.Parse(vars["harb_ship_damage_increase"].ToString());
			
			harb_ship_starting_walkspeed = float.Parse(vars["harb_ship_starting_walkspeed"].ToString());
			harb_ship_walkspeed_increase = float.Parse(vars["harb_ship_walkspeed_increase"].ToString());
			
			harb_ship_starting_ROF = float.Parse(vars["harb_ship_starting_ROF"].ToString());
			harb_ship_ROF_increase = float.Parse(vars["harb_ship_ROF_increase"].ToString());
			
			harb_ship_starting_droprate = float.Parse(vars["harb_ship_starting_droprate"].ToString());
			harb_ship_droprate_increase = float.Parse(vars["harb_ship_droprate_increase"].ToString());
			
			//boat stat starting values
			harb_boat_starting_health = float.Parse(vars["harb_boat_starting_health"].ToString());
			// The boat needs only four keys: the start and increase values for health and walk
			// speed.
			harb_boat_health_increase = float.Parse(vars["harb_boat_health_increase"].ToString());
			
			harb_boat_starting_walkspeed = float.Parse(vars["harb_boat_starting_walkspeed"].ToString());
			harb_boat_walkspeed_increase = float.Parse(vars["harb_boat_walkspeed_increase"].ToString());
			
			//officer stat starting values
			shark_officer_starting_health = float.Parse(vars["shark_officer_starting_health"].ToString());
			// The shark block mirrors the harb block key for key, apart from the prefix.
			shark_officer_health_increase = float.Parse(vars["shark_officer_health_increase"].ToString());
			
			shark_officer_starting_damage = float.Parse(vars["shark_officer_starting_damage"].ToString());
			shark_officer_damage_increase = float.Parse(vars["shark_officer_damage_increase"].ToString());
			
			shark_officer_starting_walkspeed = float.Parse(vars["shark_officer_starting_walkspeed"].ToString());
			shark_officer_walkspeed_increase = float.Parse(vars["shark_officer_walkspeed_increase"].ToString());
			
			shark_officer_starting_ROF = float.Parse(vars["shark_officer_starting_ROF"].ToString());
			shark_officer_ROF_increase = float.Parse(vars["shark_officer_ROF_increase"].ToString());
			
			//infantry stat starting values
			shark_soldier_starting_health = float.Parse(vars["shark_soldier_starting_health"].ToString());
			shark_soldier_health_increase = float.Parse(vars["shark_soldier_health_increase"].ToString());
			
			shark_soldier_starting_damage = float.Parse(vars["shark_soldier_starting_damage"].ToString());
			shark_soldier_damage_increase = float.Parse(vars["shark_soldier_damage_increase"].ToString());
			
			shark_soldier_starting_walkspeed = float.Parse(vars["shark_soldier_starting_walkspeed"].ToString());
			shark_soldier_walkspeed_increase = float.Parse(vars["shark_soldier_walkspeed_increase"].ToString());
			
			shark_soldier_starting_ROF = float.Parse(vars["shark_soldier_starting_ROF"].ToString());
			shark_soldier_ROF_increase = float.Parse(vars["shark_soldier_ROF_increase"].ToString());
			
			shark_soldier_starting_runspeed = float.Parse(vars["shark_soldier_starting_runspeed"].ToString());
			shark_soldier_runspeed_increase = float.Parse(vars["shark_soldier_runspeed_increase"].ToString());
			
			//ship stat starting values
			shark_ship_starting_health = float.Parse(vars["shark_ship_starting_health"].ToString());
			// Drop rate is read last for the ship, as in the harb block.
			shark_ship_health_increase = float.Parse(vars["shark_ship_health_increase"].ToString());
			
			shark_ship_starting_damage = float.Parse(vars["shark_ship_starting_damage"].ToString());
			shark_ship_damage_increase = float.Parse(vars["shark_ship_damage_increase"].ToString());
			
			shark_ship_starting_walkspeed = float.Parse(vars["shark_ship_starting_walkspeed"].ToString());
			shark_ship_walkspeed_increase = float.Parse(vars["shark_ship_walkspeed_increase"].ToString());
			
			shark_ship_starting_ROF = float.Parse(vars["shark_ship_starting_ROF"].ToString());
			shark_ship_ROF_increase = float.Parse(vars["shark_ship_ROF_increase"].ToString());
			
			shark_ship_starting_droprate = float.Parse(vars["shark_ship_starting_droprate"].ToString());
			shark_ship_droprate_increase = float.Parse(vars["shark_ship_droprate_increase"].ToString());
			
			//boat stat starting values
			shark_boat_starting_health = float.Parse(vars["shark_boat_starting_health"].ToString());
			// These are the last reads of each entry. SetVars never reads or sets isAwake, so a
			// later OnAwake call that still finds it false would replace everything loaded here.
			shark_boat_health_increase = float.Parse(vars["shark_boat_health_increase"].ToString());
			
			shark_boat_starting_walkspeed = float.Parse(vars["shark_boat_starting_walkspeed"].ToString());
			shark_boat_walkspeed_increase = float.Parse(vars["shark_boat_walkspeed_increase"].ToString());
		}
	}
}
