/*
 * Runs an on-screen mortar button. At start it sizes and places its GUITexture by screen-width
 * band and looks up the SpawnPoint. Each frame it swaps the button texture by remaining ammo and
 * checks touches. A new touch on the button, while fireHeld is false and spawnPoint.CheckState()
 * is false, does one of two things: with mortars left it broadcasts PreFire to the artillery
 * object, spends one mortar and saves the count to PlayerPrefs; with none left it opens the
 * upgrades screen. The shared Global.player_mortar_amount is both read and written here.
 */
using UnityEngine;

public class MortarButton : MonoBehaviour {

	GUITexture gui;
	SpawnPoint spawnPoint;
	GameObject player;
	public GameObject artillery;
	public Texture mortar;
	public Texture mortarblank;
	private bool fireHeld = false;

	// Use this for initialization
	void Start () {
	 
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		
		// Size and offset come from screen-width bands.
		if(Screen.width < 400)
		{
			Rect inset = gui.pixelInset;
			
			int width = 40;
            inset.width = width;
			
			int height = 40;
            inset.height = height;
			
			float pY = 25.3f;	
			inset.y = pY;
			
			float pX = 5.9f;	
			inset.x = pX;
			
			// Rect is a struct, so the edited copy only takes effect once it is written back to
			// pixelInset.
			gui.pixelInset = inset;
		}
		else if(Screen.width >= 400 && Screen.width <= 480)
		{
			Rect inset = gui.pixelInset;
			
			int width = 50;
            inset.width = width;
			
			int height = 50;
            inset.height = height;
			
			float pY = 34.82f;	
			inset.y = pY;
			
			float pX = 3.1f;	
			inset.x = pX;
			
			gui.pixelInset = inset;
		}
		else if(Screen.width > 480 && Screen.width <= 900)
		{
			Rect inset = gui.pixelInset;
			
			int width = 60;
            inset.width = width;
			
			int height = 60;
            inset.height = height;
			
			float pY = 36.6f;	
			inset.y = pY;
			
			int pX = 22;
			inset.x = pX;
			
			gui.pixelInset = inset;
		}
		else if(Screen.width > 900 && Screen.width <= 1500)
		{
			Rect inset = gui.pixelInset;
			
			int width = 80;
            inset.width = width;
			
			int height = 80;
            inset.height = height;
			
			float pY = 31.6f;	
			inset.y = pY;
			
			float pX = 29.3f;	
			inset.x = pX;
			
			gui.pixelInset = inset;
		}else{
			Rect inset = gui.pixelInset;
			
			int width = 100;
            inset.width = width;
			
			int height = 100;
            inset.height = height;
			
			int pY = 92;	
			inset.y = pY;
			
			float pX = 61.8f;	
			inset.x = pX;
			
			gui.pixelInset = inset;
		}
		
		// Needs an object named SpawnPoint carrying a SpawnPoint component, or this line throws
		// before player is set.
		spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		player = spawnPoint.GetPlayerObject();
	}
	
	// Update is called once per frame
	void Update () {
	
		// The texture is refreshed every frame, so it follows ammo changes made anywhere.
		if(Global.player_mortar_amount <= 0)
			gui.texture = mortarblank;
		else
			gui.texture = mortar;
		
		if(Input.touchCount > 0){
	        for (var i = 0; i < Input.touchCount; ++i) {
	            var touch = Input.GetTouch(i);
	        
	            // Only the first touch that begins on the button is handled, then the loop breaks;
	            // any touch checked before it resets fireHeld, and with no touches at all fireHeld
	            // keeps its value.
	            if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position)) {
	               if(!fireHeld && !spawnPoint.CheckState()){
						if(Global.player_mortar_amount > 0){
							artillery.BroadcastMessage("PreFire");
							Global.player_mortar_amount--;
							// Saving straight after the decrement keeps the stored count in step
							// with the global.
							PlayerPrefs.SetInt ("mortaramount", Global.player_mortar_amount);
						}else
							spawnPoint.ShowUpgrades();
						// fireHeld is set on the upgrade path too, so that press counts as used.
						fireHeld = true;
					}
	               break;
	           }
	           else
	               fireHeld = false;
	       }
	    }
	}
	}
