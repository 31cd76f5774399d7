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
// pixelInset is a struct returned by copy, so each field is edited on a copy and written back.
// Assigning gui.pixelInset.width directly will not compile.
var _pixelInset = this.gui.pixelInset;
var _width = _pixelInset.width = width;
var _pixelInset2 = this.gui.pixelInset = _pixelInset;
var height = 40;
var _pixelInset3 = this.gui.pixelInset;
var _height = _pixelInset3.height = height;
var _pixelInset4 = this.gui.pixelInset = _pixelInset3;
var y = -28;
var _pixelInset5 = this.gui.pixelInset;
var _y = _pixelInset5.y = y;
var _pixelInset6 = this.gui.pixelInset = _pixelInset5;
var x = 23.3f;
var _pixelInset7 = this.gui.pixelInset;
var _x = _pixelInset7.x = x;
var _pixelInset8 = this.gui.pixelInset = _pixelInset7;
}
else
{
if ( Screen.width >= 400 && Screen.width <= 480 )
{
var width2 = 50;
var _pixelInset9 = this.gui.pixelInset;
var _width2 = _pixelInset9.width = width2;
var _pixelInset10 = this.gui.pixelInset = _pixelInset9;
var height2 = 50;
var _pixelInset11 = this.gui.pixelInset;
var _height2 = _pixelInset11.height = height2;
var _pixelInset12 = this.gui.pixelInset = _pixelInset11;
var y2 = -18.9f;
var _pixelInset13 = this.gui.pixelInset;
var _y2 = _pixelInset13.y = y2;
var _pixelInset14 = this.gui.pixelInset = _pixelInset13;
var x2 = 27.2f;
var _pixelInset15 = this.gui.pixelInset;
var _x2 = _pixelInset15.x = x2;
var _pixelInset16 = this.gui.pixelInset = _pixelInset15;
}
else
{
if ( Screen.width > 480 && Screen.width <= 900 )
{
var width3 = 60;
var _pixelInset17 = this.gui.pixelInset;
var _width3 = _pixelInset17.width = width3;
var _pixelInset18 = this.gui.pixelInset = _pixelInset17;
var height3 = 60;
var _pixelInset19 = this.gui.pixelInset;
var _height3 = _pixelInset19.height = height3;
var _pixelInset20 = this.gui.pixelInset = _pixelInset19;
var y3 = -28;
var _pixelInset21 = this.gui.pixelInset;
var _y3 = _pixelInset21.y = y3;
var _pixelInset22 = this.gui.pixelInset = _pixelInset21;
var x3 = 55;
var _pixelInset23 = this.gui.pixelInset;
var _x3 = _pixelInset23.x = x3;
var _pixelInset24 = this.gui.pixelInset = _pixelInset23;
}
else
{
if ( Screen.width > 900 && Screen.width <= 1500 )
{
var width4 = 80;
var _pixelInset25 = this.gui.pixelInset;
var _width4 = _pixelInset25.width = width4;
var _pixelInset26 = this.gui.pixelInset = _pixelInset25;
var height4 = 80;
var _pixelInset27 = this.gui.pixelInset;
var _height4 = _pixelInset27.height = height4;
var _pixelInset28 = this.gui.pixelInset = _pixelInset27;
var y4 = -49.7f;
var _pixelInset29 = this.gui.pixelInset;
var _y4 = _pixelInset29.y = y4;
var _pixelInset30 = this.gui.pixelInset = _pixelInset29;
var x4 = 75.6f;
var _pixelInset31 = this.gui.pixelInset;
var _x4 = _pixelInset31.x = x4;
var _pixelInset32 = this.gui.pixelInset = _pixelInset31;
}
else
{
var width5 = 100;
var _pixelInset33 = this.gui.pixelInset;
var _width5 = _pixelInset33.width = width5;
var _pixelInset34 = this.gui.pixelInset = _pixelInset33;
var height5 = 100;
var _pixelInset35 = this.gui.pixelInset;
var _height5 = _pixelInset35.height = height5;
var _pixelInset36 = this.gui.pixelInset = _pixelInset35;
var y5 = -18.7f;
var _pixelInset37 = this.gui.pixelInset;
var _y5 = _pixelInset37.y = y5;
var _pixelInset38 = this.gui.pixelInset = _pixelInset37;
var x5 = 129.6f;
var _pixelInset39 = this.gui.pixelInset;
var _x5 = _pixelInset39.x = x5;
var _pixelInset40 = this.gui.pixelInset = _pixelInset39;
}
}
}
}
// Needs a scene object named SpawnPoint with a SpawnPoint component, or Start throws.
this.spawnPoint = (( GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) ) as SpawnPoint);
player = spawnPoint.GetPlayerObject();
}

 public virtual void  Update ()
{
// The texture is set every frame so the button changes as soon as zoom is unlocked.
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
// Only the first touch that begins on the button is handled; the break skips the rest.
for ( var i = 0; i < Input.touchCount; i++ )
{
var touch = Input.GetTouch(i);
if ( touch.phase == TouchPhase.Began && this.gui.HitTest(touch.position) )
{
// fireHeld stays true after a press until a frame scans a touch that did not just begin on the
// button.
if ( !fireHeld )
{
// Presses are ignored while CheckState returns true. With zoom still locked, a press opens the
// upgrades instead.
if ( !spawnPoint.CheckState() )
{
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
break;
}
fireHeld = false;
}
}
}
}
