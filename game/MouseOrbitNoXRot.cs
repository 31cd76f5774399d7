/*
 * Orbits the camera around the player. Each LateUpdate picks one input source: accelerometer tilt,
 * gyroscope attitude or the rotate joystick. Tilt and joystick add to yaw and pitch but clamp only
 * pitch, so yaw turns freely. The gyro path builds the rotation straight from the current
 * attitude, relative to the starting yaw captured in Start. Either way the rotation then puts the
 * camera distance units behind the target at heightOffset height. Start's preference reads leave
 * tilt and gyro off, so only SetTilt or SetGyro can turn them on.
 */
using UnityEngine;

public class MouseOrbitNoXRot : MonoBehaviour {
	public float heightOffset, distance = 10f, xSpeed = 250f, ySpeed = 120f;
	
	public int yMinLimit = -20, yMaxLimit = 80;

	private float x = 0f, y = 0f;
	
	private bool isInvert;
	
	private Transform target;
	
	public float initRot;
	SpawnPoint spawnPoint;
	
	public float mobileXSpeed = 250f, mobileYSpeed = 120f;
	
	bool isTilt;
    bool isGyro;
    public Joystick rotateJoystick;
    public float playerRot;
    Gyroscope gyro;
    Quaternion rotFix;
    float startingGyroYRotation;
    Quaternion rotation;

    public void SetMobileSpeed(float xs, float ys)
    {
        mobileXSpeed = xs;
        mobileYSpeed = ys;
    }

    public void SetDistOff(float dist, float off)
    {
        heightOffset = off;
        distance = dist;
    }

    public float GetDist()
    {
        return distance;
    }

    public float GetOff()
    {
        return heightOffset;
    }

    void Start () {
       x = initRot;
       y = 0;
       
       spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		GameObject player = spawnPoint.GetPlayerObject();
		target = player.transform;
       
       if (rigidbody)
           rigidbody.freezeRotation = false;
        // Both keys are written as 1 just before they are read, so no branch below sets either
        // flag true.
        PlayerPrefs.SetInt ("isGyro", 1);
		PlayerPrefs.SetInt ("isTilt", 1);
       if (PlayerPrefs.GetInt ("isGyro") == 2 && SystemInfo.supportsGyroscope) {
			isGyro = true;
			isTilt = false;
		} else if (PlayerPrefs.GetInt ("isTilt") == 2 && SystemInfo.supportsAccelerometer) {
			isTilt = true;
		    isGyro = false;
		} else if (PlayerPrefs.GetInt ("isGyro") == 0 && PlayerPrefs.GetInt ("isTilt") == 0) {
            isTilt = false;
			isGyro = false;
		} else {
			isTilt = false;
			isGyro = false;
		}

		if (PlayerPrefs.GetInt ("isInvert") == 1) {
			isInvert = true;
		} else {
			isInvert = false;
        }
		
        //Setup gyro
        if (SystemInfo.supportsGyroscope) {
		gyro = Input.gyro;
		gyro.enabled = true;
		
		rotFix = new Quaternion(-1, 0, 0, 1);
      
       // The attitude is remapped the same way as in LateUpdate, so the stored starting yaw, plus
       // playerRot, matches what the gyro path subtracts later.
       Quaternion currentRot = gyro.attitude;
       
       //flip values
       var flip = currentRot.x;
       currentRot.x = currentRot.y;
       currentRot.y = flip;
       
       //rotate by 90 degrees to ensure we're holding phone upwards when we get starting rotation
       currentRot = currentRot * rotFix;
       
       //store starting value for y rotation
       startingGyroYRotation = currentRot.eulerAngles.y + playerRot;
    	}
	}

	public void SetInverse(bool hasInv)
    {
        isInvert = hasInv;
    }

    public void SetTilt(bool hasTilt)
    {
        isTilt = hasTilt;
    }

    public void SetGyro(bool hasGyro)
    {
        isGyro = hasGyro;
    }

	void LateUpdate () {
	   // Nothing moves without a target or while SpawnPoint reports pause.
	   if (target && !spawnPoint.GetPause()) {
			//Use accelerometer tilt to rotate
            if (isTilt)
            {
                // Tilt steps are per frame, not per second; a device y of 0.2 subtracts 0.3
                // degrees of yaw each frame.
                x -= Input.acceleration.y * 1.5f;

                if (!isInvert)
                    y -= Input.acceleration.x * 1.5f + .5f;
                else
                    y += Input.acceleration.x * 1.5f + .5f;

                y = ClampAngle(y, yMinLimit, yMaxLimit);
                rotation = Quaternion.Euler(y, x, 0);
            }
            else if (isGyro)
            {
               // gyro is only assigned in Start when the device reports a gyroscope, so this path
               // needs that support.
               Quaternion orientation = gyro.attitude;
               
               //flip values
               var flip = orientation.x;
               orientation.x = orientation.y;
               orientation.y = flip;
               
               //rotate by 90 degrees
               orientation = orientation * rotFix;
               
               Vector3 euler = orientation.eulerAngles;
               // Pitch is negated and offset a further 30 degrees and roll is negated. Yaw is
               // taken relative to startingGyroYRotation, so an unchanged heading gives yaw
               // -playerRot.
               euler.x = -euler.x - 30;
               euler.z = -euler.z;
               euler.y = euler.y - startingGyroYRotation;
               
               rotation = Quaternion.Euler(euler);
               
            }
            else 
            {	//Use touch to rotate
			x = x + rotateJoystick.position.x * mobileXSpeed  * Time.deltaTime;		
			
			if(!isInvert)
				y = y - rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
			else
				y = y + rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
			
			// Only pitch is clamped here; yaw builds up without limit.
			y = ClampAngle(y, yMinLimit, yMaxLimit);
          
          rotation = Quaternion.Euler(y, x, 0);
            }
           Vector3 position = target.position;
			    position.y = position.y + heightOffset;
			
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			// Rotating (0,0,-distance) places the camera behind its look direction around the
			// raised target point.
			Vector3 cameraPosition = rotation * negDistance + position;
			
			transform.rotation = rotation;
			transform.position = cameraPosition;
		}
	}
	
	/// <summary>
	/// A plain Mathf.Clamp between min and max, with no wrapping into 0 to 360.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	    {
	        return Mathf.Clamp (angle, min, max);
	    }
 }
