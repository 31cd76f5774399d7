/*
 * Drives an on-screen zoom button. Start sizes and places its GUITexture for the screen width and
 * finds the SpawnPoint component. Update swaps the texture by unlock state and reacts to new
 * touches on the button. A press either broadcasts ZoomButtonPressed to the assigned camera object
 * or opens upgrades, depending on Global.player_zoom_unlock.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomButton : MonoBehaviour
{
private GUITexture gui;
private SpawnPoint spawnPoint;
private GameObject player;
private bool fireHeld;
public GameObject m_camera;
public Texture zoom;
public Texture zoomblank;

 /// <summary>
 /// Sizes and places the button by screen width: under 400 gets 40x40, 400 up to 480 gets
 /// 50x50, up to 900 gets 60x60, up to 1500 gets 80x80, and everything else 100x100.
 /// </summary>
 public virtual void  Start ()
{
this.gui = (( this.GetComponent(typeof(GUITexture)) ) as GUITexture);
if ( Screen.width < 400 )
{
var width = 40;
// pixelInset is a Rect struct, so each field is changed on a copy and the copy is assigned back.
var widthInset = this.gui.pixelInset;
widthInset.width = width;
this.gui.pixelInset = widthInset;
var height = 40;
var heightInset = this.gui.pixelInset;
heightInset.height = height;
this.gui.pixelInset = heightInset;
var y = -28;
var yInset = this.gui.pixelInset;
yInset.y = y;
this.gui.pixelInset = yInset;
var x = 23.3f;
var xInset = this.gui.pixelInset;
xInset.x = x;
this.gui.pixelInset = xInset;
}
else
{
if ( Screen.width >= 400 && Screen.width <= 480 )
{
var width = 50;
var widthInset = this.gui.pixelInset;
widthInset.width = width;
this.gui.pixelInset = widthInset;
var height = 50;
var heightInset = this.gui.pixelInset;
heightInset.height = height;
this.gui.pixelInset = heightInset;
var y = -18.9f;
var yInset = this.gui.pixelInset;
yInset.y = y;
this.gui.pixelInset = yInset;
var x = 27.2f;
var xInset = this.gui.pixelInset;
xInset.x = x;
this.gui.pixelInset = xInset;
}
else
{
if ( Screen.width > 480 && Screen.width <= 900 )
{
var width = 60;
var widthInset = this.gui.pixelInset;
widthInset.width = width;
this.gui.pixelInset = widthInset;
var height = 60;
var heightInset = this.gui.pixelInset;
heightInset.height = height;
this.gui.pixelInset = heightInset;
var y = -28;
var yInset = this.gui.pixelInset;
yInset.y = y;
this.gui.pixelInset = yInset;
var x = 55;
var xInset = this.gui.pixelInset;
xInset.x = x;
this.gui.pixelInset = xInset;
}
else
{
if ( Screen.width > 900 && Screen.width <= 1500 )
{
var width = 80;
var widthInset = this.gui.pixelInset;
widthInset.width = width;
this.gui.pixelInset = widthInset;
var height = 80;
var heightInset = this.gui.pixelInset;
heightInset.height = height;
this.gui.pixelInset = heightInset;
var y = -49.7f;
var yInset = this.gui.pixelInset;
yInset.y = y;
this.gui.pixelInset = yInset;
var x = 75.6f;
var xInset = this.gui.pixelInset;
xInset.x = x;
this.gui.pixelInset = xInset;
}
else
{
var width = 100;
var widthInset = this.gui.pixelInset;
widthInset.width = width;
this.gui.pixelInset = widthInset;
var height = 100;
var heightInset = this.gui.pixelInset;
heightInset.height = height;
this.gui.pixelInset = heightInset;
var y = -18.7f;
var yInset = this.gui.pixelInset;
yInset.y = y;
this.gui.pixelInset = yInset;
var x = 129.6f;
var xInset = this.gui.pixelInset;
xInset.x = x;
this.gui.pixelInset = xInset;
}
}
}
}
// Needs a scene object named SpawnPoint that carries a SpawnPoint component, or this line fails
// with a null reference.
this.spawnPoint = (( GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) ) as SpawnPoint);
player = spawnPoint.GetPlayerObject();
}

 public virtual void  Update ()
{
// Only 0 shows the blank texture; any other value shows the zoom texture.
if ( Global.player_zoom_unlock == 0 )
{
this.gui.texture = zoomblank;
}
else
{
this.gui.texture = zoom;
}
if ( Input.touchCount > 0 )
{
for ( var i = 0; i < Input.touchCount; i++ )
{
var touch = Input.GetTouch(i);
// Only a touch that begins inside the button counts, so a finger held down does not retrigger it.
if ( touch.phase == TouchPhase.Began && this.gui.HitTest(touch.position) )
{
if ( !fireHeld )
{
// Presses are ignored while CheckState returns true.
if ( !spawnPoint.CheckState() )
{
// A value of 1 zooms through the camera's ZoomButtonPressed handlers; any other value opens the
// upgrades instead.
if ( Global.player_zoom_unlock == 1 )
{
m_camera.BroadcastMessage("ZoomButtonPressed");
}
else
{
spawnPoint.ShowUpgrades();
}
fireHeld = true;
}
}
// Stopping here skips the reset below, so the first touch that begins on the button ends the loop.
break;
}
// Each touch that is not a new press on the button clears fireHeld; for example, if one touch is
// elsewhere and the next is a new press on the button, the first clears the flag and the second
// fires.
fireHeld = false;
}
}
}
}
