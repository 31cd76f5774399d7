/*
 * Drives the cannon's push animation and wheel sound from how far its yaw moved since the last
 * frame. A change over 0.15 degrees plays the clip forward when yaw falls and backward when it
 * rises, fast above 3 degrees and slow otherwise. The sound starts once per turn and stops with
 * the animation when turning stops.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour {

private float previousYRotation;
	public AudioClip wheels;
	public AudioSource audioSrc;
	bool isSndPlaying;
	
	void Awake()
     {
     animation.CrossFade("cannonpush");
     animation.Play();
	 }
	 
	 /// <summary>
	 /// Awake starts the clip and Start stops it, so the clip is set up but idle until the first
	 /// turn.
	 /// </summary>
	 void Start()
     {
		animation.Stop();
     }

	void Update()
    {
         Vector3 current = transform.rotation.eulerAngles;
         // A turn across 0/360 degrees is measured the short way round.
         if (current.y - previousYRotation > 180) previousYRotation += 360;
         else if (current.y - previousYRotation < -180) previousYRotation -= 360;

         if (current.y < (previousYRotation - 0.15f))
         {
			if(!isSndPlaying)
			{
				audioSrc.PlayOneShot(wheels);
				isSndPlaying = true;
			}
			animation.CrossFade("cannonpush");
			
		    // E.g. yaw going from 100 to 96 differs by 4 and sets speed 6, while 100 to 99 sets
		    // speed 2.
		    if(Mathf.Abs(current.y - previousYRotation) > 3.0f )
				animation["cannonpush"].speed = 6.0f;
			else
				animation["cannonpush"].speed = 2.0f;
		
         }
         else if (current.y > (previousYRotation + 0.15f))
         {
			if(!isSndPlaying)
			{
				audioSrc.PlayOneShot(wheels);
				isSndPlaying = true;
			}
			animation.CrossFade("cannonpush");
			if(Mathf.Abs(current.y - previousYRotation) > 3.0f )
				animation["cannonpush"].speed = -6.0f;
			else	
				animation["cannonpush"].speed = -2.0f;
         }
         else
         {
             // Speed 0 freezes the clip in place, and clearing isSndPlaying lets the next turn
             // play the sound again.
             animation["cannonpush"].speed = 0;
			 isSndPlaying = false;
			 audioSrc.Stop();
         }
         
         // The raw angle is stored, so the wrap adjustment above is worked out fresh each frame.
         previousYRotation = current.y;
     }
     }
