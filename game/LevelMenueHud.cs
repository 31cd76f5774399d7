/*
 * Draws the mission select screen each frame with Unity's immediate-mode GUI. Five numbered level
 * tiles load scenes by build index, and tiles 3 to 5 appear only when their PlayerPrefs unlock key
 * equals 1. Awake reads the saved "gamemode" into skirmToggle once. After that, the skirmish
 * button updates the field and the saved key in the same click so the two stay in step.
 */
using System;
using UnityEngine;

[System.Serializable]

public class LevelMenueHud : UnityEngine.MonoBehaviour
	{
	
	public  UnityEngine.GUISkin customGuiSkin ;
	
	public  UnityEngine.Texture Background ;
	
	/// <summary>
	/// True when the saved "gamemode" is 1. Any other value, including a missing key (GetInt then
	/// returns 0), counts as off.
	/// </summary>
	private  bool skirmToggle  = false;
		
		public void Awake () {
			//set the toggle value
			if(PlayerPrefs.GetInt("gamemode") == 1)
				skirmToggle = true;
			else
				skirmToggle = false;
		}
		
		public void OnGUI () {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background);

			
			//set the guiskin from the library folder
			GUI.skin = customGuiSkin;
			
			//set up a custom font from the skin
			var customFont  = GUI.skin.FindStyle("MenuSkin");
			var hudText  = GUI.skin.FindStyle("Hud");
			
			// Tile numbers map to build indices offset by one: tile 1 loads scene 2, and so on up
			// to tile 5, which loads scene 6.
			if(GUI.Button (new Rect((Screen.width/2-350),(Screen.height/2)-180,128,128),"1","Toggle"))
				Application.LoadLevel(2);
			GUI.Label(new Rect((Screen.width/2)-280,(Screen.height/2)-200,0,0),"Mine Entrance","textfield");
			
			if(GUI.Button (new Rect((Screen.width/2)-200,(Screen.height/2)-70,128,128),"2","Toggle"))
				Application.LoadLevel(3);
			GUI.Label(new Rect((Screen.width/2)-132,(Screen.height/2)+90,0,0),"Bridge","textfield");
			
			//lock the level if boolean is false
			if(PlayerPrefs.GetInt("chinalock") == 1){
				
				if(GUI.Button (new Rect((Screen.width/2)-64,(Screen.height/2)-180,128,128),"3","Toggle"))
					Application.LoadLevel(4);
				}
			GUI.Label(new Rect((Screen.width/2),(Screen.height/2)-200,0,0),"Cross Keys","textfield");
			//lock the level if boolean is false
			if(PlayerPrefs.GetInt("harblock") == 1){
				
				if(GUI.Button (new Rect((Screen.width/2)+100,(Screen.height/2)-70,128,128),"4","Toggle"))
					Application.LoadLevel(5);
				}
			GUI.Label(new Rect((Screen.width/2)+175,(Screen.height/2)+90,0,0),"Harbour","textfield");
			//lock the level if boolean is false
			if(PlayerPrefs.GetInt("sharklock") == 1){
				
				if(GUI.Button (new Rect((Screen.width/2)+250,(Screen.height/2)-180,128,128),"5","Toggle"))
					Application.LoadLevel(6);
				}
			GUI.Label(new Rect((Screen.width/2)+320,(Screen.height/2)-200,0,0),"Fort Sumter","textfield");
			//show skirmish mode button here
			if(PlayerPrefs.GetInt("skirmunlock") == 1)
			{
				if(skirmToggle == true)
				{
					// Clicking while on stores 0 and clicking while off stores 1, matching the
					// value Awake checks.
					if(GUI.Button(new Rect(Screen.width/2-225,Screen.height/2+210,450,50),"Skirmish Mode: On"))
					{
						skirmToggle = false;
						
						PlayerPrefs.SetInt("gamemode",0);
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width/2-225,Screen.height/2+210,450,50),"Skirmish Mode: Off"))
					{
						PlayerPrefs.SetInt("gamemode",1);
						skirmToggle = true;
					}
				}
			}
			
			
			//show the scores
			if(GUI.Button (new Rect(Screen.width/2-125,(Screen.height/2+150),250,50),"Scores"))
					Application.LoadLevel(14);
			
			
			
			//draw the choose level sign
			GUI.Label(new Rect(Screen.width/2,Screen.height-80,0,0),"choose your mission",customFont);
			
			//menu button
			if(GUI.Button(new Rect(Screen.width/2-90,Screen.height-50,180,48),"back"))
				Application.LoadLevel(0);
		}
}
