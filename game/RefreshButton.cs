/*
 * On click, requests both the Tapjoy point balance and the purchased item list.
 */
using UnityEngine;

public class RefreshButton : MonoBehaviour {

	void OnMouseDown(){
		
		TapjoyAndroid.getTapPoints();
		TapjoyAndroid.getPurchasedItems();
	}
}
