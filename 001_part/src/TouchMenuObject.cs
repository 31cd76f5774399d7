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
// controller must carry a MenuController, or every tap throws.
menuCont = (( controller.GetComponent(typeof(MenuController)) ) as MenuController);
}

 public virtual void  OnMouseDown ()
{
menuCont.Message(message);
}
}
