/*
 * Casts a ray from this object's camera through each touch that starts this frame and sends
 * OnMouseDown to the object whose collider it hits, so touches reach mouse-click handlers.
 */
using UnityEngine;
 
public class OnTouchDown : MonoBehaviour
{
    string ishit = "none";

    void Update ()
    {
        var hit = new RaycastHit ();
    
        //iOS/Android touch controls
        for (var i = 0; i < Input.touchCount; ++i) {
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
                // Construct a ray from the current touch coordinates
                var ray = camera.ScreenPointToRay (Input.GetTouch(i).position);
                if (Physics.Raycast (ray, out hit))
                    hit.transform.gameObject.SendMessage("OnMouseDown");
            }
        }
    }
}
