/*
 * Forwards a click or tap on this object to the controller object as a Message call that carries
 * this object's configured string.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchMenuObject : MonoBehaviour
{
public string message;
public GameObject controller;
private bool isHit;
private MenuController menuCont;

 public virtual void  Start ()
{
menuCont = controller.GetComponent(typeof(MenuController)) as MenuController;
}

 public virtual void  OnMouseDown ()
{
// SendMessage calls Message on every script attached to the controller object, and by default
// Unity logs an error if none has it.
controller.SendMessage("Message", message);
}
}
