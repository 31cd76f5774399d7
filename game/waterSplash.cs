/*
 * Logs any collider entering this trigger whose object has the exact name
 * CannonBall_standalone(Clone).
 */
using System;
using UnityEngine;

[Serializable]
public class waterSplash : MonoBehaviour
{

 public virtual void  Start ()
{
}

 public virtual void  OnTriggerEnter ( Collider other   )
{
if ( other.gameObject.name == "CannonBall_standalone(Clone)" )
{
Debug.Log("ball hit " + other.gameObject);
}
}

 public virtual void  Update ()
{
}
}
