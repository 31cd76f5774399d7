/*
 * Smoothly zooms the camera in and out. ZoomButtonPressed toggles the zoom state and sets the
 * orbit script's mobile speed. Update eases field of view, orbit distance and offset toward the
 * zoomed or starting values, then writes distance and offset back to the orbit script. It uses a
 * MouseOrbit on the same object or, if there is none, a MouseOrbitNoXRot.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomScript : MonoBehaviour
{
public int zoom = 20;
public int normal = 60;
public float smooth = 5;
private float currentDist;
private float currentOff;
public float zoomDist;
public float zoomOff = 8f;
private float returnDist;
private float returnOff;
private bool zoomIn;

 public virtual void  Start ()
{
if ( this.GetComponent(typeof(MouseOrbit)) as MouseOrbit )
{
// The starting distance and offset are saved as the targets to return to when zooming out.
this.currentDist = this.returnDist = (this.GetComponent(typeof(MouseOrbit)) as MouseOrbit).GetDist();
this.currentOff = this.returnOff = (this.GetComponent(typeof(MouseOrbit)) as MouseOrbit).GetOff();
}
else
{
this.currentDist = this.returnDist = (this.GetComponent(typeof(MouseOrbitNoXRot)) as MouseOrbitNoXRot).GetDist();
this.currentOff = this.returnOff = (this.GetComponent(typeof(MouseOrbitNoXRot)) as MouseOrbitNoXRot).GetOff();
}
}

 public virtual void  ZoomButtonPressed ()
{
// Toggles, so alternate presses zoom in and out; orbit speed is 20 while zoomed and 40 otherwise.
zoomIn = !( zoomIn );
if ( this.GetComponent(typeof(MouseOrbit)) as MouseOrbit )
{
if ( zoomIn )
{
(this.GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetMobileSpeed(20, 20);
}
else
{
(this.GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetMobileSpeed(40, 40);
}
}
else
{
if ( zoomIn )
{
(this.GetComponent(typeof(MouseOrbitNoXRot)) as MouseOrbitNoXRot).SetMobileSpeed(20, 20);
}
else
{
(this.GetComponent(typeof(MouseOrbitNoXRot)) as MouseOrbitNoXRot).SetMobileSpeed(40, 40);
}
}
}

 public virtual void  Update ()
{
// With zoom locked nothing eases, so the camera keeps its current view.
if ( Global.player_zoom_unlock == 1 )
{
if ( zoomIn )
{
// Each frame closes a fraction deltaTime*smooth of the remaining gap; at 60 frames per second with
// smooth 5 that is about 0.083, so field of view goes from 60 to about 56.7 on the first zoom-in
// frame.
this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, zoom, Time.deltaTime * smooth);
currentDist = Mathf.Lerp(currentDist, zoomDist, Time.deltaTime * smooth);
currentOff = Mathf.Lerp(currentOff, zoomOff, Time.deltaTime * smooth);
}
else
{
this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, normal, Time.deltaTime * smooth);
currentDist = Mathf.Lerp(currentDist, returnDist, Time.deltaTime * smooth);
currentOff = Mathf.Lerp(currentOff, returnOff, Time.deltaTime * smooth);
}
// Distance and offset are pushed back every frame so the orbit script follows the eased values.
if ( this.GetComponent(typeof(MouseOrbit)) as MouseOrbit )
{
(this.GetComponent(typeof(MouseOrbit)) as MouseOrbit).SetDistOff(currentDist, currentOff);
}
else
{
(this.GetComponent(typeof(MouseOrbitNoXRot)) as MouseOrbitNoXRot).SetDistOff(currentDist, currentOff);
}
}
}
}
