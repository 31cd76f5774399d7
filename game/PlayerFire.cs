using UnityEngine;

public class PlayerFire : MonoBehaviour {

	float lastShot = -10.0f;
	bool fireHeld;
	SpawnPoint spawnComp;
	
	void Start()
	{
		// Start requires an object named SpawnPoint in the scene.
		spawnComp = GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
	}
	
	void Update()
	{
		if(Input.touchCount == 0)
			fireHeld = false;
		for (var i = 0; i < Input.touchCount; ++i) {
			var touch = Input.GetTouch(i);
			// Only a touch that begins on the button fires, one shot a touch, and none once the
			// level has ended.
			if (touch.phase == TouchPhase.Began && ((GUITexture)GetComponent(typeof(GUITexture))).HitTest(touch.position)) {
				if(!fireHeld && !spawnComp.GetState())
					((PlayerGun)spawnComp.GetPlayerObject().GetComponent(typeof(PlayerGun))).PlayerFire();
				fireHeld = true;
				break;
			}
			else
				fireHeld = false;
		}
	}
}
