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
	}
}
