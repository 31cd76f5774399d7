using System;
using UnityEngine;

[System.Serializable]

public class LevelPreviewBridge : UnityEngine.MonoBehaviour
	{
	
	public  UnityEngine.GUISkin customGuiSkin ;
	
	public  UnityEngine.Texture SkirmishBackground ;
	
	public  UnityEngine.Texture preview ;
		
	public void OnGUI () {
		//set the guiskin
		GUI.skin = customGuiSkin;
		
		//set up a custom font from the skin
		var customFont  = GUI.skin.FindStyle("MenuSkin");
		var hudText  = GUI.skin.FindStyle("Hud");
		
		//draw the background
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),SkirmishBackground);
		
		//display the preview image
		GUI.DrawTexture(new Rect(Screen.width/2-500,Screen.height/2-128,512,288),preview);
		
		//draw the text
		GUI.Label(new Rect(Screen.width/2-410,Screen.height/2-160,0,0),"Bridge",customFont);
		
		GUI.Label(new Rect(Screen.width/2+10,Screen.height/2-125,0,0)," The last remaining crossing\n over the river.\n The Bridge has seen some\n fierce fighting throughout\n this conflict.\n\n The General has been\n very clear in saying \n 'we must not lose this foot\n hold'.",hudText);
		
		
		
		//draw the menu buttons
		if(GUI.Button(new Rect(Screen.width/2-90,Screen.height-50,180,48),"back"))
			Application.LoadLevel(1);
		
		// Goes to scene 8 and records "valley" as the level, which the win and replay screens use
		// to pick what comes next.
		if(GUI.Button(new Rect(Screen.width/2-140,Screen.height/2+200,280,48),"Play"))
			{	
				//load the bridge level
				Application.LoadLevel(8);
				
				//update the level critcal point
				PlayerPrefs.SetString("level","valley");
			}
	}
}
