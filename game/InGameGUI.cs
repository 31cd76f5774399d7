using System;
using UnityEngine;

[System.Serializable]

public class InGameGUI : UnityEngine.MonoBehaviour
	{
	
	/// <summary>
	/// Runs before Start, so the joystick and fire button are found and enabled before any pause
	/// can disable them; both objects must exist by these names or later toggles throw.
	/// </summary>
	public void Awake(){
			leftJoy = GameObject.Find("LeftJoystick");
			fireBut = GameObject.Find("RightFire");
			leftJoy.active=true;
			fireBut.active=true;
			fireBut.SetActiveRecursively(true);
			
			// The mobile texture is always used here; menuButtonStandalone is never assigned to
			// menuButton in this class.
			menuButton = menuButtonMobile;
		
		}
	
	public  UnityEngine.GUISkin guiSkin ;
	
	public  UnityEngine.Texture settingsBG ;
	
	//texture for the message box
	public  UnityEngine.Texture topCrest ;
	
	/// <summary>
	/// Cached in Start from the texture size and the screen width at that moment; a later
	/// resolution change leaves them stale.
	/// </summary>
	int topCrestX;
    int topCrestY;
    int topCrestWidth;
    int topCrestHeight;
	
	public  UnityEngine.Texture bottomCrest ;

    int bottomCrestX;
    int bottomCrestY;
    int bottomCrestWidth;
    int bottomCrestHeight;
	
	public  UnityEngine.Texture menuButtonMobile ;

    public  UnityEngine.Texture menuButtonStandalone ;

    UnityEngine.Texture menuButton ;

    public  UnityEngine.Texture Line ;

    public  UnityEngine.Texture RedLine ;

    /// <summary>
    /// Full-health width in pixels; the bar scales from this by current health over hitPointTotal.
    /// </summary>
    public  float healthBarWidth  = 500f;
	
		
		//bool to check if game is paused
		private  bool isPaused  = false;
		
		//bool to check if a message is to be displayed
		private  bool showMessage  = false;
		
		//string to display in the message box
		private  string waveMsg ;
		
		//bool to check if sound is muted
		private  bool muted  = false;
		
		//bool to toggle stick inversion
		private  bool invToggle  = false;
		
		//bool to check if we should show the win screen
		private  bool showWinScreen  = false;
		
		//bool to check if we should show the loose screen
		private  bool showLooseScreen  = false;
		
		/// <summary>
		/// Set and cleared by callers but never read when drawing.
		/// </summary>
		private  bool showHighScore  = false;
		
		private  SpawnPoint spawnPoint ;
		
		private  UnityEngine.GUIStyle hudText ;
		
		private  UnityEngine.GUIStyle hudTextSmall ;

		private  UnityEngine.GUIStyle hudTextWhiteSmall ;

		private  UnityEngine.GameObject leftJoy ;

		private  UnityEngine.GameObject fireBut ;

		private  PlayerDamageReceiver playerDmgRec ;

		private  PlayerGun playerGun ;
		
		//game mode
		private  int gameMode  = 0;
		
		//record the total amount of damage this aircraft type can take
		private  int hitPointTotal ;
		
		//countdown timer before health bar is reset to green
		private  float countDown  = 0;
		
		//current score to display
		private  int score  = 0;
		
		//bool to check if the player has been hit
		private  bool hit  = false;
		
		//current level being played
		private  string logLevel ;
		
		//bool to check if bronze award is recieved
		private  bool showBronze  = false;

		//bool to check if silver award is recieved
		private  bool showSilver  = false;

		//bool to check if gold award is recieved
		private  bool showGold  = false;
		
		//bool to check if we are viewing upgrades
		private  bool isShowingUpgrade  = false;
		
		//bool to check if we should show the settings in the upgrade menu
		private  bool isShowSettings  = false;
		
		
		
		
		//set the message for the message box
		public void SetMessage(string  Msg)
		{
			waveMsg = Msg;
		}
		
		//show the message box
		public void ShowMessage()
		{
			showMessage = true;
		}
		
		//hide the message box
		public void HideMessage () {
			showMessage = false;
		}
		
		public void ShowHighScore () {
			showHighScore = true;
		}
		
		public void HideHighScore () {
			showHighScore = false;
		}

		//show the win screen
		public void ShowWinScreen()
		{
			showWinScreen = true;
		}
		
		//show the loose screen
		public void ShowLooseScreen()
		{
			showLooseScreen = true;
		}
		
		//show a bronze award
		public void ShowBronze()
		{
			showBronze = true;
		}

		//show a silver award
		public void ShowSilver()
		{
			showSilver = true;
		}

		//show a gold award
		public void ShowGold()
		{
			showGold = true;
		}
		
		//called at the start of the scene
		public void Start()
		{
		
			//reset awards and message so they can be repurposed
			showBronze=false;
			showSilver=false;
			showGold=false;
		
			//get a reference to the spawn point script
			spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
			
			//set the game mode
			gameMode = spawnPoint.GetMode();
			
			//get a reference to the player object
			GameObject player = spawnPoint.GetPlayerObject();
			
			
			
			//get references to the player scipts
			playerDmgRec = player.GetComponent(typeof(PlayerDamageReceiver)) as PlayerDamageReceiver;
			playerGun = player.GetComponent(typeof(PlayerGun)) as PlayerGun;
			
			//set the right reference to hitpoints
			hitPointTotal = (int)Global.player_total_health_default;
			
			//calculate local position of message box textures
			topCrestX = Screen.width/2 - topCrest.width/2;
			topCrestY = 20;
			topCrestWidth = topCrest.width;
			topCrestHeight = topCrest.height;
			
			bottomCrestX = Screen.width/2 - bottomCrest.width/2;
			bottomCrestY = 160;
			bottomCrestWidth = bottomCrest.width;
			bottomCrestHeight = bottomCrest.height;
			
			//reset graphic settings
			Time.timeScale = 1;
			isPaused = false;
			spawnPoint.UnPause();
			LockCursor();
			
			// Remembered for this scene; the win and lose handlers read the key again instead.
			logLevel = PlayerPrefs.GetString("level");
			
		}
		
		//locks the cursor to the center of the screen
		public void LockCursor(){
		}
		
		//unlocks the cursor
		public void UnLockCursor(){
		}
		
		//called once per frame
		public void Update(){
		
			
			
		}
		
		//set that the player has been hit
		public void SetHit()
		{
			// A hit during the flash does not restart it, so the red bar shows for 0.4 seconds
			// from the first hit only.
			if(!hit){
				hit = true;
				countDown = 0.4f;
			}
		}
		
		//show the settings menu
		public void ShowSettings()
		{
			isShowSettings = true;
		}
		
		//hide the settings menu
		public void HideSettings(){
			isShowSettings = false;
		}
		
		//hide the gui and pause the game
		public void HideGUI () {
		
			//set showing upgrade to true
			isShowingUpgrade = true;
			isPaused = true;
			spawnPoint.Pause();
			UnLockCursor();
			
			leftJoy.active=false;
			fireBut.active=false;
			fireBut.SetActiveRecursively(false);
		
		}
		
		//show the gui and resume the game
		public void ShowGUI () {
			
			//set showing upgrade to false
			isShowingUpgrade = false;
			isPaused = false;
			spawnPoint.UnPause();
			LockCursor();
			
			leftJoy.active=true;
			fireBut.active=true;
			fireBut.SetActiveRecursively(true);
		
		}
		
		//called when a user is viewing the store and wants to leave without buying anything
		public void ShopReturn()
		{
			//reset game state
			Time.timeScale=1;
			// Time scale is restored before ShowGUI so spawning resumes at normal speed.
			ShowGUI();
		}
		
		//called when a user wants to see upgrades
		public void ShowUpgrades(){
		
			//move the camera to the front of the level
			HideGUI();
			spawnPoint.ShopCameraOn();
			// A tiny nonzero scale rather than 0, so time-dependent code still advances, only
			// imperceptibly.
			Time.timeScale=0.00001f;
			
			}
		
		//renders the gui textures and labels
		public void OnGUI(){
			
			//how much hp do i have left
			float health = Global.player_total_health_current;
			
			//set the guiskin from the library folder
			GUI.skin = guiSkin;
			
			//set up a custom font from the skin
			hudText = GUI.skin.FindStyle("Hud");
			hudTextSmall = GUI.skin.FindStyle("SmallHud");
			hudTextWhiteSmall = GUI.skin.FindStyle("SmallWhite");
			
			//draw a menu box if game isn't paused
			if(!isPaused)
			{
				//set the menu button size depending on the screen width
				if(Screen.width>800){
				// Escape also opens the menu, but only while not paused, so pressing it again does
				// not resume.
				if(GUI.Button(new Rect(5,5,menuButton.width,menuButton.height),menuButton) || Input.GetKeyDown(KeyCode.Escape))
				{
					HideGUI();
					spawnPoint.ShopCameraOn();
					//set the speed to super slow so as not to be pronounced
					Time.timeScale=0.00001f;
						}
				}
				else{ 
					// Narrow screens draw the button at half size; e.g. a 128x128 texture becomes
					// 64x64.
					if(GUI.Button(new Rect(5,5,menuButton.width/2,menuButton.height/2),menuButton) || Input.GetKeyDown(KeyCode.Escape))
						{
						HideGUI();
						spawnPoint.ShopCameraOn();
						//set the speed to super slow so as not to be pronounced
						Time.timeScale=0.00001f;
						}
					}
				}
			
			
			//draw a box if the box should be seen,and the shop menu is not showing
			if(showMessage && !isShowingUpgrade)
			{
				// Small screens use fixed crest sizes rather than the cached texture sizes.
				if(Screen.width<=600)
				{
					GUI.DrawTexture(new Rect(Screen.width/2-50,20,100,28),topCrest);
					GUI.Label(new Rect(0,40,Screen.width,60),waveMsg, hudTextWhiteSmall);
					GUI.DrawTexture(new Rect(Screen.width/2-80,88,160,67),bottomCrest);
				}
				else{
					GUI.DrawTexture(new Rect(topCrestX,topCrestY,topCrestWidth,topCrestHeight),topCrest);
					GUI.Label(new Rect(0,85,Screen.width,120),waveMsg);
					GUI.DrawTexture(new Rect(bottomCrestX,bottomCrestY,bottomCrestWidth,bottomCrestHeight),bottomCrest);
				}
			}
			// All three awards share one position, so if more than one flag is set the labels
			// overlap.
			if(showBronze)
					GUI.Label(new Rect(0,Screen.height/2,Screen.width,40),"200 coins awarded for beating 8 waves",hudTextSmall);
			if(showSilver)
					GUI.Label(new Rect(0,Screen.height/2,Screen.width,40),"400 coins awarded for beating 14 waves",hudTextSmall);
			if(showGold)
					GUI.Label(new Rect(0,Screen.height/2,Screen.width,40),"1000 coins awarded for beating 18 waves",hudTextSmall);
			
			if(showWinScreen)
			{
				if(GUI.Button(new Rect(Screen.width/2-140,Screen.height-200,280,48),"Continue"))
				{
					
					//save progress
					PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					var level  = PlayerPrefs.GetString("level");
					// Chooses the next level and the menu screen to open after reloading scene 0;
					// an unlisted level name makes Continue do nothing.
					if(level == "mine")
					{
						PlayerPrefs.SetString("level","china");
						(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(5);
						//reload the level
						Application.LoadLevel(0);
					}
					else if(level == "china")
					{
						PlayerPrefs.SetString("level","harbour");
						(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(6);
						//reload the level
						Application.LoadLevel(0);
					}
					else if(level == "harbour")
					{
						//if skirmish/extra levels is unlocked
						if(PlayerPrefs.GetInt("extralevels") == 1)
						{
							PlayerPrefs.SetString("level","valley");
							(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(4);
							//reload the level
							Application.LoadLevel(0);
						}
						else{
							//show the end screen
							(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(9);
							// Without extra levels unlocked, harbour is the last level and screen
							// 9 is shown.
							Application.LoadLevel(0);
						}
					}
					else if(level == "valley")
					{
						//if skirmish/extra levels is unlocked
						if(PlayerPrefs.GetInt("extralevels") == 1)
						{
							PlayerPrefs.SetString("level","shark");
							(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(7);
							//reload the level
							Application.LoadLevel(0);
						}
						else{
							//show the end screen
							(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(9);
							Application.LoadLevel(0);
						}
					}
					else if(level == "shark")
					{
						//show the end screen
						(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(8);
						Application.LoadLevel(0);
						// Saved after LoadLevel is requested; it still runs because the scene
						// change takes effect after this frame.
						PlayerPrefs.SetInt("skirmunlock",1);
						}
						
				}
			}
		
			if(showLooseScreen)
			{
				// Replay scene indices follow the level names here: mine 1, valley 2, china 3,
				// harbour 4, shark 5.
				if(GUI.Button(new Rect(Screen.width/2-330,Screen.height-200,280,48),"Replay"))
				{
					PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					spawnPoint.SaveCurrentWave();
					
					var level  = PlayerPrefs.GetString("level");
					if(level == "mine")
					{
						Application.LoadLevel(1);
						}
					else if(level == "valley")
					{
						Application.LoadLevel(2);
						}
					else if(level == "china")
					{
						Application.LoadLevel(3);
						}
					else if(level == "harbour")
					{
						Application.LoadLevel(4);
						}
					else if(level == "shark")
					{
						Application.LoadLevel(5);
						}
				}
				
				
				
				if(GUI.Button(new Rect(Screen.width/2+50,Screen.height-200,280,48),"Quit"))
				{
					//show the main menu
					(GameObject.Find("MenuStore(Clone)").GetComponent(typeof(MenuStore))as MenuStore).SetScreen(1);
					
					//save the current wave we where on
					spawnPoint.SaveCurrentWave();
					
					//Save the game state
					PlayerPrefs.SetInt("cannonCoins",Global.player_cannon_coins);
					
					//restart the scene
					Application.LoadLevel(0);
					
					//save progress
					PlayerPrefs.SetInt("ammoamount",Global.player_ammo_amount);
					}
				}
				
			
			//number of bullets the player has remaining
			int ammoAmount = 0;
			
			//width of the health bar
			int width = 0;
			
			
			
			
			//draw the hud if the game is not paused
			if(spawnPoint.CheckPlayer() && !isPaused)
			{
				
				//layout for iphone 2,3,3s
				if(Screen.width<=479)
				{
					//draw the players score
					score = spawnPoint.GetScore();
					GUI.Label(new Rect(-10,40,100,40),"Score",hudTextSmall);
					GUI.Label(new Rect(30,40,100,40),score.ToString(),hudTextSmall);
					
					//draw the players ammo amount
					ammoAmount = Global.player_ammo_amount;
					GUI.Label(new Rect(-13,60,100,40),"Ammo",hudTextSmall);
					
					//is the player playing in infinite ammo mode
					if(gameMode == 0)
						GUI.Label(new Rect(80,60,30,40),ammoAmount.ToString(),hudTextSmall);
					else if(gameMode == 1)
						GUI.Label(new Rect(80,60,30,40),"inf",hudTextSmall);
					
					//draw the players gold
					GUI.Label(new Rect(-16,80,100,40),"Gold",hudTextSmall);
					GUI.Label(new Rect(60,80,30,40),Global.player_cannon_coins.ToString(),hudTextSmall);
					
					
					//draw the players health bar
					GUI.Label(new Rect(140,0,40,20),"Health",hudTextSmall);
					
					//determine the width with which to display the green bar
					width  = (int)(healthBarWidth/100*100/hitPointTotal*health);
					
					//check if hit
					if(hit)
					{
						//draw a red bar to show that we have been hit
						GUI.DrawTexture(new Rect(120,20,width+10,20),RedLine);
						
						
						//decrement timer
						countDown -= Time.deltaTime;
						
						//timer checker
						if(countDown >= 0)
						{
							
						}
						else
						{
							//reset bool for player has been hit
							hit = false;
						}
					}
					GUI.DrawTexture(new Rect(125,25,width,10),Line);
					
				}
				//layout for iphone 4,3gs,ipad
				else if(Screen.width>=480 && Screen.width <= 790)
				{
					
					//draw the player gold
					GUI.Label(new Rect(Screen.width/2-160,5,160,20),"Gold",hudTextSmall);
						
					GUI.Label(new Rect(Screen.width/2-160,25,160,20),Global.player_cannon_coins.ToString(),hudTextSmall);
					
					//draw the players score
					score = spawnPoint.GetScore();
					GUI.Label(new Rect(Screen.width/2-90,Screen.height-100,100,40),"Score",hudTextSmall);
					GUI.Label(new Rect(Screen.width/2-43,Screen.height-100,100,40),score.ToString(),hudTextSmall);
					
					//draw the players ammo amount
					ammoAmount = Global.player_ammo_amount;
					GUI.Label(new Rect(Screen.width/2-90,Screen.height-80,100,40),"Ammo",hudTextSmall);
						
						//is the player playing in infinite ammo mode
						if(gameMode == 0)
							GUI.Label(new Rect(Screen.width/2-30,Screen.height-80,100,40),ammoAmount.ToString(),hudTextSmall);
						else if(gameMode == 1)
							GUI.Label(new Rect(Screen.width/2-5,Screen.height-80,100,40),"infinite",hudTextSmall);
					
					//draw the players health bar
					GUI.Label(new Rect(Screen.width/2-60,Screen.height-60,100,40),"Health",hudTextSmall);
					
					//determine the width with which to display the green bar
					width  = (int)(healthBarWidth/100*100/hitPointTotal*health);
					
					//check if hit
					if(hit)
					{
					GUI.DrawTexture(new Rect(Screen.width/2-90,Screen.height-30,width+10,20),RedLine);
					
						//decrement timer
						countDown -= Time.deltaTime;
						
						//timer checker
						if(countDown >= 0)
						{
							
						}
						else
						{
							//reset bool for player has been hit
							hit = false;
						}
					}
					GUI.DrawTexture(new Rect(Screen.width/2-85,Screen.height-25,width,10),Line);
				}
				//layout for the ipad and standalone
				else
				{
					//draw the player gold
					GUI.Label(new Rect(5,90,160,40),"Gold",hudText);
						
					GUI.Label(new Rect(100,90,160,40),Global.player_cannon_coins.ToString(),hudText);
					
					//draw the players score
					score = spawnPoint.GetScore();
					GUI.Label(new Rect(Screen.width/2-160,Screen.height-110,160,40),"Score",hudText);
					GUI.Label(new Rect(Screen.width/2-5,Screen.height-110,200,40),score.ToString(),hudText);
					
					//draw the players ammo amount
					ammoAmount = Global.player_ammo_amount;
					GUI.Label(new Rect(Screen.width/2-160,Screen.height-80,160,40),"Ammo",hudText);
						
						//is the player playing in infinite ammo mode
						if(gameMode == 0)
							GUI.Label(new Rect(Screen.width/2-5,Screen.height-80,160,40),ammoAmount.ToString(),hudText);
						else if(gameMode == 1)
							GUI.Label(new Rect(Screen.width/2-5,Screen.height-80,160,40),"infinite",hudText);
					
					//draw the players health bar
					GUI.Label(new Rect(Screen.width/2-160,Screen.height-50,160,40),"Health",hudText);
					
					//determine the width with which to display the green bar
					width  = (int)(healthBarWidth/100*100/hitPointTotal*health);
					
					//check if hit
					if(hit)
					{
						GUI.DrawTexture(new Rect(Screen.width/2-5,Screen.height-50,width+10,20),RedLine);
						
						
						//decrement timer
						countDown -= Time.deltaTime;
						
						//timer checker
						if(countDown >= 0)
						{
							
						}
						else
						{
							//reset bool for player has been hit
							hit = false;
						}
					}
					GUI.DrawTexture(new Rect(Screen.width/2,Screen.height-45,width,10),Line);
				}
				
			}
			
			//draw the menu if player presses button
			if(isShowSettings)
			{
				//background texture
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),settingsBG);
				
				
				//if small screen show the large button layout
				if(Screen.width<480)
				{
					//mute toggle
					if(!muted)
					{
						if(GUI.Button(new Rect(Screen.width/2-340,100,680,100),"Mute Sound"))
						{
							AudioListener.volume = 0.0f;
							muted = true;
						}
					}
					else if(muted)
					{
						if(GUI.Button(new Rect(Screen.width/2-340,100,680,100),"Unmute Sound"))
						{
							AudioListener.volume = 1.0f;
							muted = false;
							}
					}
					//invert stick toggle
					if(invToggle)
					{
						//we are inverted
						if(GUI.Button(new Rect(Screen.width/2-340,230,680,100),"Stick Invert: On"))
						{
							invToggle = false;
							(GameObject.Find("Camera").GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetInverse(false);
						}
					}
					else
					{
						if(GUI.Button(new Rect(Screen.width/2-340,230,680,100),"Stick Invert: Off"))
						{
							(GameObject.Find("Camera").GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetInverse(true);
							invToggle = true;
						}
					}
				}
				//otherwise show the regular layout
				else
				{
					//mute toggle
					if(!muted)
					{
						if(GUI.Button(new Rect(Screen.width/2-170,100,340,50),"Mute Sound"))
						{
							AudioListener.volume = 0.0f;
							muted = true;
						}
					}
					else if(muted)
					{
						if(GUI.Button(new Rect(Screen.width/2-170,100,340,50),"Unmute Sound"))
						{
							AudioListener.volume = 1.0f;
							muted = false;
							}
					}
					//invert stick toggle
					if(invToggle)
					{
						//we are inverted
						if(GUI.Button(new Rect(Screen.width/2-170,160,340,50),"Stick Invert: On"))
						{
							invToggle = false;
							(GameObject.Find("Camera").GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetInverse(false);
						}
					}
					else
					{
						if(GUI.Button(new Rect(Screen.width/2-170,160,340,50),"Stick Invert: Off"))
						{
							(GameObject.Find("Camera").GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetInverse(true);
							invToggle = true;
						}
						
					}
					
				}
			}
			
			
			//if we are showing the upgrades menu
			if(isShowingUpgrade)
			{
				// The same corner button switches between shop and settings while the upgrades
				// view is open.
				if(isShowSettings)
				{
					//return button
					if(GUI.Button(new Rect(2,2,180,60),"shop"))
						isShowSettings = !isShowSettings;
				}
				else
				{
					if(GUI.Button(new Rect(2,2,180,60),"settings"))
						isShowSettings = !isShowSettings;
				}
			}
			
		
		}
}
