/*
 * On click, spends 100 Tapjoy points unless a spend is pending, then flags it.
 */
using UnityEngine;

public class Spend100GoldButton : MonoBehaviour {
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("isBuyingTapCoins") == 0)
		{
			TapjoyAndroid.spendTapPoints(100);
			PlayerPrefs.SetInt("isBuyingTapCoins", 1);
			PlayerPrefs.SetInt("tapBuyAmount", 100);
		}
	}
}
