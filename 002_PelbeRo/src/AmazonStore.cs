using UnityEngine;

/// <summary>
/// The Amazon flavour of PlayStore: the same item names, bought through the Amazon billing plug-in
/// (AmazonIAP). Ownership is read from the same PlayerPrefs flags.
/// </summary>
public class AmazonStore : MonoBehaviour {

	public bool CDPurchaseNC(string item){
		switch (item) {
		case "removeads":
			AmazonIAP.initiatePurchaseRequest("cd_adremove");
			break;
		case "extralevels":
			AmazonIAP.initiatePurchaseRequest("cd_extralevels");
			break;

		case "megapack":
			AmazonIAP.initiatePurchaseRequest("cd_megapack");
			break;

		case "triplegains":
			AmazonIAP.initiatePurchaseRequest("cd_triplegains");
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

	public bool CDPurchaseC(string item){

		switch (item) {
		case "100":
			AmazonIAP.initiatePurchaseRequest("cd_coins_100u");
			break;
		case "300":
			AmazonIAP.initiatePurchaseRequest("cd_coins_300u");
			break;

		case "800":
			AmazonIAP.initiatePurchaseRequest("cd_coins_800u");
			break;

		case "2000":
			AmazonIAP.initiatePurchaseRequest("cd_coins_2000u");
			break;
		}

		return false;
	}
}
