/*
 * Opens the Tapjoy virtual goods shop when this object is clicked.
 */
using UnityEngine;

public class BuyVirtualGoodsButton : MonoBehaviour {
	void OnMouseDown()
	{
		//Open SHOP
		
		TapjoyAndroid.showVirtualGoods();
	}
}
