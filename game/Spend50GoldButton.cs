/*
 * On click, spends 50 Tapjoy points unless a spend is pending, then flags it.
 */
using UnityEngine;

public class Spend50GoldButton : MonoBehaviour {
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("isBuyingTapCoins") == 0)
		{
		TapjoyAndroid.spendTapPoints(50);
		PlayerPrefs.SetInt("isBuyingTapCoins", 1);
		PlayerPrefs.SetInt("tapBuyAmount", 50);
		}
	}
}
