/*
 * Orbits the camera around the player's transform using the rotate joystick. Start finds the
 * player through the SpawnPoint and reads the control preferences. While the game is not paused,
 * LateUpdate adds joystick input to yaw and pitch, scaled by speed and frame time, and clamps
 * both. It then puts the camera distance units behind that rotation, heightOffset above the
 * target. Setters let other scripts change speeds, distance, offset and the invert, tilt and gyro
 * flags.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]

public class MouseOrbit : MonoBehaviour {
	public float heightOffset = 2f, distance = 5f, xSpeed = 250f, ySpeed = 120f;

	public int yMinLimit = -20, yMaxLimit = 80, xMinLimit = -20, xMaxLimit = 80;

	private float x = 0f, y = 0f;
	
	private bool isInvert;
	
	private Transform target;
	
	public float initRot;
	SpawnPoint spawnPoint;

	public float mobileXSpeed = 40f, mobileYSpeed = 40f;
	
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
       // initRot seeds the starting yaw; pitch starts level.
       x = initRot;
       y = 0;
       
       spawnPoint = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		GameObject player = spawnPoint.GetPlayerObject();
		target = player.transform;
       
       if (rigidbody)
           rigidbody.freezeRotation = false;
        // Both keys are written as 1 just before they are read, so neither the == 2 nor the == 0
        // tests match and the final branch leaves isTilt and isGyro false.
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

		// A missing key reads as 0, so inversion is off unless the stored value is exactly 1.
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
      
       // Swapping x and y of the attitude and multiplying by rotFix remaps the device frame before
       // the starting yaw is read; playerRot is added to that yaw.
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
	   // Needs both a target and an unpaused SpawnPoint; otherwise the camera keeps its last pose.
	   if (target && !spawnPoint.GetPause()) {
			x = x + rotateJoystick.position.x * mobileXSpeed  * Time.deltaTime;
			
			// By default pitch moves opposite to stick y; invert flips the sign.
			if(!isInvert)
				y = y - rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
			else
				y = y + rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
			
			// ClampAngle is a plain clamp with no wrap at 360, so yaw stops at its limits too;
			// e.g. with limits -20 to 80 and x at 79, a step of +5 yields 80.
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			x = ClampAngle(x, xMinLimit, xMaxLimit);
           
           rotation = Quaternion.Euler(y, x, 0);
           
           Vector3 position = target.position;
			    position.y = position.y + heightOffset;
			
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			// Rotating (0,0,-distance) puts the camera behind its look direction; with distance 5
			// and no rotation it sits 5 units along -z from the raised target point, facing it.
			Vector3 cameraPosition = rotation * negDistance + position;
			
			transform.rotation = rotation;
			transform.position = cameraPosition;
		}
	}
	
	public static float ClampAngle (float angle, float min, float max)
	    {
	        return Mathf.Clamp (angle, min, max);
	    }
 }
