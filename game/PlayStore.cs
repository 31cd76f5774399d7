/*
 * Maps in-game item names to store product ids and starts purchases through IABAndroid, which
 * Start initializes with the key before purchases or restores. Ownership is read back only from
 * PlayerPrefs flags equal to 1, which nothing here writes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayStore : MonoBehaviour {

	static 	Dictionary<string, int> trace ;

	static Dictionary<string, int> track ;
	
	static Dictionary<string, int> collect ;

	/// <summary>
	/// Unity serializes this public field, so a value set on the component replaces the placeholder
	/// before Start passes it to init.
	/// </summary>
	public string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";


	void Start () {
		IABAndroid.init(key);
	}

	public void RestorePurchases()
	{
		IABAndroid.restoreTransactions();
	}
	
	/// <summary>
	/// An unrecognized item starts no purchase but still returns true.
	/// </summary>
	public bool CDPurchaseNC(string item){
		switch (item) {
		case "removeads":
			IABAndroid.purchaseProduct("cd_adremove");
			break;		
		case "extralevels":
			IABAndroid.purchaseProduct("cd_extralevels");
			break;
			
		case "megapack":
			IABAndroid.purchaseProduct("cd_megapack");
				break;

		case "triplegains":
			IABAndroid.purchaseProduct("cd_triplegains");
			break;
		}
		return true;
	}

	
	public bool CheckForOwned(string item)
	{
		switch (item) {
		case "removeads":
			if(PlayerPrefs.GetInt("removeads")==1) {
				return true;
			}
			break;
			
		case "extralevels":
			if(PlayerPrefs.GetInt("extralevels")==1) {
				return true;
			}
			break;
			
		case "megapack":
			if(PlayerPrefs.GetInt("megapack")==1) {
				return true;
			}
			break;
			
		case "triplegains":
			if(PlayerPrefs.GetInt("triplegains")==1) {
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Amounts match only as exact strings such as "100", and every case returns false.
	/// </summary>
	public bool CDPurchaseC(string item){
		
		switch (item) {
		case "100":
			IABAndroid.purchaseProduct("cd_coins_100u");
			break;		
		case "300":
			IABAndroid.purchaseProduct("cd_coins_300u");
			break;
			
		case "800":
			IABAndroid.purchaseProduct("cd_coins_800u");
			break;

			
		case "2000":
			IABAndroid.purchaseProduct("cd_coins_2000u");
			break;
		}
		
		
		return false;
	}

	// Update is called once per frame
	void Update () {
	}
}
