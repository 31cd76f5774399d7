/*
 * On click, spends 200 Tapjoy points unless a spend is pending, then flags it.
 */
using UnityEngine;

public class Spend200GoldButton : MonoBehaviour {
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("isBuyingTapCoins") == 0)
		{
		TapjoyAndroid.spendTapPoints(200);
		PlayerPrefs.SetInt("isBuyingTapCoins", 1);
		PlayerPrefs.SetInt("tapBuyAmount", 200);
		}

	}
}
