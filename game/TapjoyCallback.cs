/*
 * Connects the game to Tapjoy's Android events. Handlers are attached while the component is
 * enabled and removed when it is disabled, and Start initialises the SDK and asks for the balance,
 * virtual goods and purchased items. Each balance answer updates two text displays and triggers
 * another goods and items request. Spend answers finish the purchase a spend button began, using
 * the pending flag and amount it left in PlayerPrefs to credit cannonCoins and report to Pingflux.
 * Purchased-item lists set unlock flags in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapjoyCallback : MonoBehaviour
{
	/// <summary>
	/// TapPointsLoaded writes the balance to both displays without a null check, so both must be
	/// assigned.
	/// </summary>
	public TextMesh tapgoldText;
	public TextMesh tapgoldText2;

	/// <summary>
	/// Read only by DisplayAdLoaded; while false, each loaded display ad is shown at position 0,0.
	/// </summary>
	private bool hideBanner = false;

	/// <summary>
	/// Every subscription here has a matching removal in OnDisable; without it a disabled component
	/// keeps receiving events, and re-enabling attaches a second copy of each handler.
	/// </summary>
	void OnEnable() {
		TapjoyAndroidManager.featuredAppDidLoadEvent += FeaturedAppLoaded;
		TapjoyAndroidManager.featuredAppFailedToLoadEvent += FeaturedAppError;
		
		TapjoyAndroidManager.getUpdatePointsEvent += TapPointsLoaded;
		TapjoyAndroidManager.getUpdatePointsFailedEvent += TapPointsLoadedError;

		TapjoyAndroidManager.getSpendPointsResponseEvent += TapPointsSpent;
		TapjoyAndroidManager.getSpendPointsResponseFailedEvent += TapPointsSpendError;

		TapjoyAndroidManager.getAwardPointsResponseEvent += TapPointsAwarded;
		TapjoyAndroidManager.getAwardPointsResponseFailedEvent += TapPointsAwardError;
		
		TapjoyAndroidManager.earnedTapPointsEvent += CurrencyEarned;
		TapjoyAndroidManager.purchasedItemsDidLoadEvent += purchasedItemsDidLoadEvent;
		
		TapjoyAndroidManager.virtualGoodsDownloadedEvent += VirtualGoodsDownloadListener;
		
		TapjoyAndroidManager.getDisplayAdResponseEvent += DisplayAdLoaded;
		TapjoyAndroidManager.getDisplayAdResponseFailedEvent += DisplayAdError;
		
		TapjoyAndroidManager.videoReadyEvent += VideoReady;
		TapjoyAndroidManager.videoErrorEvent += VideoError;
		TapjoyAndroidManager.videoCompleteEvent += VideoComplete;
	}

	void OnDisable() {
		TapjoyAndroidManager.featuredAppDidLoadEvent -= FeaturedAppLoaded;
		TapjoyAndroidManager.featuredAppFailedToLoadEvent -= FeaturedAppError;

		TapjoyAndroidManager.getUpdatePointsEvent -= TapPointsLoaded;
		TapjoyAndroidManager.getUpdatePointsFailedEvent -= TapPointsLoadedError;

		TapjoyAndroidManager.getSpendPointsResponseEvent -= TapPointsSpent;
		TapjoyAndroidManager.getSpendPointsResponseFailedEvent -= TapPointsSpendError;

		TapjoyAndroidManager.getAwardPointsResponseEvent -= TapPointsAwarded;
		TapjoyAndroidManager.getAwardPointsResponseFailedEvent -= TapPointsAwardError;
		
		TapjoyAndroidManager.earnedTapPointsEvent -= CurrencyEarned;
		TapjoyAndroidManager.purchasedItemsDidLoadEvent -= purchasedItemsDidLoadEvent;
		
		TapjoyAndroidManager.virtualGoodsDownloadedEvent -= VirtualGoodsDownloadListener;
		
		TapjoyAndroidManager.getDisplayAdResponseEvent -= DisplayAdLoaded;
		TapjoyAndroidManager.getDisplayAdResponseFailedEvent -= DisplayAdError;

        TapjoyAndroidManager.videoReadyEvent -= VideoReady;
		TapjoyAndroidManager.videoErrorEvent -= VideoError;
		TapjoyAndroidManager.videoCompleteEvent -= VideoComplete;
	}

	/// <summary>
	/// Unity calls OnEnable before Start, so the handlers are already attached when these first
	/// requests are answered.
	/// </summary>
	void Start()
	{
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", true);
		TapjoyAndroid.getTapPoints();
		TapjoyAndroid.checkForVirtualGoods();
		TapjoyAndroid.getPurchasedItems();
	}

	/// <summary>
	/// Shared by every analytics report: each adds the same three keys and clears them after
	/// Analyse, which is needed because Dictionary.Add throws on a key already present.
	/// </summary>
	Dictionary<string,string> customAttributes = new Dictionary<string, string>();

	/// <summary>
	/// Records the attributes with Pingflux, then calls Upload and FlushBuffer after every single
	/// record.
	/// </summary>
	void Analyse(Dictionary<string,string> dict)
	{
		Pingflux.UserRecord(dict);
		Pingflux.Upload ();
		Pingflux.FlushBuffer ();
	}

	/// <summary>
	/// Every balance refresh, including the one TapPointsSpent starts, also re-requests virtual
	/// goods and purchased items.
	/// </summary>
	public void TapPointsLoaded(int points)
	{
		print("TapPointsLoaded: " + points);
		tapgoldText.text = points.ToString();
		tapgoldText2.text = points.ToString();
		TapjoyAndroid.checkForVirtualGoods();
		TapjoyAndroid.getPurchasedItems();
	}
	
	public void TapPointsLoadedError(string message)
	{
		print("TapPointsLoadedError: " + message);
	}

	/// <summary>
	/// The balance is refreshed whatever the outcome, but coins are credited only while a spend
	/// button's spend is pending. The stored amount picks the case: with tapBuyAmount 50 and
	/// cannonCoins 120, cannonCoins becomes 170 and Item is reported as 50Coins. An amount other
	/// than 20, 50, 100 or 200 falls to default, crediting nothing but still clearing the keys.
	/// </summary>
	public void TapPointsSpent(string message)
	{
		Debug.Log("TapPointsSpent: " + message);
		TapjoyAndroid.getTapPoints();
		if (PlayerPrefs.GetInt("isBuyingTapCoins") == 1)
		{
			switch(PlayerPrefs.GetInt("tapBuyAmount"))
			{
			case 20:
				int c = PlayerPrefs.GetInt("cannonCoins");
				c+= 20;
				PlayerPrefs.SetInt("cannonCoins",c);
				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "20Coins");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case 50:
				c = PlayerPrefs.GetInt("cannonCoins");
				c+= 50;
				PlayerPrefs.SetInt("cannonCoins",c);
				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "50Coins");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case 100:
				c = PlayerPrefs.GetInt("cannonCoins");
				c+= 100;
				PlayerPrefs.SetInt("cannonCoins",c);
				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "100Coins");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case 200:
				c = PlayerPrefs.GetInt("cannonCoins");
				c+= 200;
				PlayerPrefs.SetInt("cannonCoins",c);
				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "200Coins");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			default:
				break;
			}
			// Copies the stored total into Global.player_cannon_coins, then resets both keys so
			// the spend buttons accept a new press.
			Global.player_cannon_coins = PlayerPrefs.GetInt("cannonCoins");
			PlayerPrefs.SetInt("isBuyingTapCoins", 0);
			PlayerPrefs.SetInt("tapBuyAmount", 0);
		}
	}
	
	/// <summary>
	/// Clears only the pending flag; tapBuyAmount keeps its value until a spend button overwrites
	/// it at the next spend.
	/// </summary>
	public void TapPointsSpendError(string message)
	{
		print("TapPointsSpendError: " + message);
		PlayerPrefs.SetInt("isBuyingTapCoins", 0);
		TapjoyAndroid.showOffers();
	}
	
	public void TapPointsAwarded(string message)
	{
		print("TapPointsAwarded: " + message);
		
	}
	
	public void TapPointsAwardError(string message)
	{
		print("TapPointsAwardError: " + message);
	}
	
	public void CurrencyEarned(string message)
	{
		print("CurrencyEarned: " + message);
		TapjoyPlugin.GetTapPoints();
	}

	/// <summary>
	/// The table may be null, so the app name is logged only when present.
	/// </summary>
	public void FeaturedAppLoaded(Hashtable ht)
	{
		if( ht != null )
			Debug.Log( "featuredAppDidLoadEvent.  app name: " + ht["name"] );
		else
			Debug.Log( "featuredAppDidLoadEvent" );
	}

	public void FeaturedAppError()
	{}

	public void DisplayAdLoaded()
	{
		print("DisplayAdLoaded: ");
		if(!hideBanner)
			TapjoyAndroid.showDisplayAd(0,0);
	}

	public void DisplayAdError(string message)
	{
		print("DisplayAdError: " + message);
	}

	public void VideoReady()
	{
		print("VideoReady: ");
	}

	public void VideoError(string message)
	{
		print("VideoError: " + message );
	}

	public void VideoComplete()
	{
		print("VideoComplete: ");
	}

	public void VirtualGoodsDownloadListener(string message)
	{
		print("VirtualGoodsDownloadListener: " + message);
	}

	/// <summary>
	/// Each item is matched by its ToString text against four exact names, and any other name is
	/// ignored. The flags are set and a report is sent on every load, so an item loaded again is
	/// reapplied and reported again.
	/// </summary>
	void purchasedItemsDidLoadEvent( ArrayList items )
	{
		Debug.Log( "purchasedItemsDidLoad. total items: " + items.Count );
		
		foreach( object item in items )
		{
			Debug.Log( item );
			switch(item.ToString())
			{
			case "Remove Ads":
				PlayerPrefs.SetInt("removeads",1);

				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "RemoveAds");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case "Triple Rewards":
				PlayerPrefs.SetInt("triplegains",1);

				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "TripleRewards");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case "Unlock Extra Levels":
				PlayerPrefs.SetInt("extralevels",1);

				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "ExtraLevels");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			case "Mega Pack":
				// The megapack flag limits the 5000-coin bonus to the first load: cannonCoins 300
				// becomes 5300 once and later loads leave it alone, while the other three unlocks
				// are set every time.
				if (PlayerPrefs.GetInt("megapack") != 1){
						int c = PlayerPrefs.GetInt("cannonCoins");
						c+= 5000;
						PlayerPrefs.SetInt("cannonCoins",c);
						}
						PlayerPrefs.SetInt("megapack",1);
						PlayerPrefs.SetInt("extralevels",1);
						PlayerPrefs.SetInt("triplegains",1);
						PlayerPrefs.SetInt("removeads",1);

				customAttributes.Add("type", "Tapjoy");
				customAttributes.Add("Spent", "Success");
				customAttributes.Add("Item", "MegaPack");
				Analyse(customAttributes);
				customAttributes.Clear();
				break;
			}
		}
	}
}
