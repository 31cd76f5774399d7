/*
 * After timer seconds, flips this object's light on or off once; Update does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class quickLightFlash : MonoBehaviour
{
public float timer = 0.1f;

 public virtual IEnumerator Start ()
{
yield return new WaitForSeconds(timer);
this.light.enabled = !( this.light.enabled );
}

 public virtual void  Update ()
{
}
}
