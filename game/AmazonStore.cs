using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Amazon flavour of PlayStore: the same item names, bought through the Amazon billing plug-in
/// (AmazonIAP). Ownership is read from the same PlayerPrefs flags.
/// </summary>
public class AmazonStore : MonoBehaviour {

	static Dictionary<string, string> skus = new Dictionary<string, string> {
		{"removeads", "cd_adremove"}, {"extralevels", "cd_extralevels"}, {"megapack", "cd_megapack"}, {"triplegains", "cd_triplegains"},
		{"100", "cd_coins_100u"}, {"300", "cd_coins_300u"}, {"800", "cd_coins_800u"}, {"2000", "cd_coins_2000u"}
	};

	public bool CDPurchaseNC(string item){
		if(skus.ContainsKey(item))
			AmazonIAP.initiatePurchaseRequest(skus[item]);
		return true;
	}

	// Only the four non-consumables are owned; each has its flag of the same name.
	public bool CheckForOwned(string item)
	{
		return skus.ContainsKey(item) && !char.IsDigit(item[0]) && PlayerPrefs.GetInt(item) == 1;
	}

	public bool CDPurchaseC(string item){
		if(skus.ContainsKey(item))
			AmazonIAP.initiatePurchaseRequest(skus[item]);
		return false;
	}
}
