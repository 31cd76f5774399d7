/*
 * Each frame copies a target transform's position onto this object, and optionally its forward
 * direction too.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowTransform : MonoBehaviour
{
public Transform targetTransform;
public bool faceForward;
private Transform thisTransform;

 public virtual void  Start ()
{
// Cached here, so Update relies on Start having run first.
thisTransform = this.transform;
}

 public virtual void  Update ()
{
thisTransform.position = targetTransform.position;
if ( faceForward )
{
thisTransform.forward = targetTransform.forward;
}
}
}
