using UnityEngine;

public class EarnTapGoldButton : MonoBehaviour {

	/// <summary>
	/// Needs a collider on this object, or Unity never calls OnMouseDown.
	/// </summary>
	void OnMouseDown()
	{
		//Open Offer wall
		TapjoyAndroid.showOffers();
	}
}
