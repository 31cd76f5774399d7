/*
 * On click, spends 20 Tapjoy points unless a spend is pending, then flags it.
 */
using UnityEngine;

public class Spend20GoldButton : MonoBehaviour {
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("isBuyingTapCoins") == 0)
		{
		TapjoyAndroid.spendTapPoints(20);
		PlayerPrefs.SetInt("isBuyingTapCoins", 1);
		PlayerPrefs.SetInt("tapBuyAmount", 20);
		}
	}
}
