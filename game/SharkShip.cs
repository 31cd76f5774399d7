/*
 * Moves a ship through its waypoint array on the plane y = 0 while turning it smoothly toward the
 * current waypoint. After the ship reaches the waypoint at index 1, it fires at the player on a 10
 * second reload and asks SpawnPoint to spawn a shark boat at boatSpawnPoint whenever the countdown
 * runs out. At the end of the array it either restarts from index 0 or stops in
 * ENDWAYPOINTREACHED.
 */
using UnityEngine;
 
[System.Serializable]
public class SharkShip : MonoBehaviour {
public Transform[]  waypoint; 
private float speed = 6; 
public bool loop = true; 

private Vector3 target = Vector3.zero; 
private Vector3 moveDirection = Vector3.zero; 
private Vector3 distFromPlayer = Vector3.zero; 
private Vector3 velocity; 

private float startTime;  
private float elapsedTime = 0; 

private GameObject player; 

private int currentWaypoint; 
private float lastShot = -10.0f; 
private float reloadTime = 10; 
public int ammoCount = 20; 

private bool doOnce = true; 

private object seekState;  
private int NEXTWAYPOINT = 0; 
private int FIRING = 1; 
private int RUNNING = 2; 
private int PLAYERDIED = 3; 
private int OUTOFBULLETS = 4; 
private int RUNAWAY = 5; 
private int RUNATPLAYER = 6; 
private int ENDWAYPOINTREACHED = 7; 
private int MOVEOFF = 8;
private float spawnBoatInterval = 6000; 
private float spawnBoatCountdown; 
private bool inRange;

public float smooth = 2; 
public Transform boatSpawnPoint;

	public virtual void SetSpeed(float spd) {
		speed = spd;
	}
	
public virtual void SetInterval(float interval){ 
        spawnBoatInterval = interval; 
    } 

public virtual void Awake () {  
	spawnBoatCountdown = spawnBoatInterval; 
    elapsedTime = startTime = Time.time; 
	seekState = NEXTWAYPOINT; 
	} 

public virtual void Start () { 
	player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject(); 
	} 

public virtual void Update() 
{ 
 
elapsedTime = Time.time - startTime;
spawnBoatCountdown -= elapsedTime;
object state = seekState;
if (object.Equals(state, NEXTWAYPOINT)) 
{ 

if (currentWaypoint < waypoint.Length) 
{ 
target.x = waypoint[currentWaypoint].position.x; 
target.z = waypoint[currentWaypoint].position.z; 
moveDirection.x = target.x - transform.position.x; 
moveDirection.z = target.z - transform.position.z; 

velocity = rigidbody.velocity; 
if(inRange){
if(((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer()) {
// doOnce starts true, so the first frame on which CheckPlayer passes takes the else branch and
// clears doOnce.
if(!(Time.time <= (reloadTime + lastShot)) && ammoCount > 0 && !doOnce) {
	SendMessage("Fire",player.transform);
 

lastShot = Time.time;
ammoCount--;
}
else{
doOnce = false;
}
}
if(spawnBoatCountdown < 0){
startTime = Time.time;
spawnBoatCountdown = spawnBoatInterval;
((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoat(boatSpawnPoint);
}

}

// Reaching the waypoint at index 1 raises currentWaypoint to 2, which sets inRange.
if (moveDirection.magnitude < 1) 
{ 
currentWaypoint++; 
// Let boat start spawning enemies after reaching first waypoint
if(currentWaypoint > 1){
inRange = true;
}

} 
else 
{ 
velocity = moveDirection.normalized * speed; 

} 
} 
else 
{ 
// With loop set, the ship heads back to the waypoint at index 0.
if (loop) 
{ 
currentWaypoint = 0; 
} 
else 
{ 
velocity = Vector3.zero; 
seekState = ENDWAYPOINTREACHED; 
} 
} 

} 
int posY = 0;
    
    Vector3 position = transform.position;
    position.y = posY;
    transform.position = position; 

    rigidbody.velocity = velocity; 
	// Y is zeroed so the ship only yaws. Slerp with smooth 2 at 60 fps covers about a thirtieth of
	// the remaining angle each frame.
	Vector3 targetDir = target - transform.position;
	targetDir.y = 0;
	Quaternion targetRot = Quaternion.LookRotation(targetDir);
	transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, smooth * Time.deltaTime); 
	
	
} 

/// <summary>
/// The waypoint array and points must each hold at least six entries.
/// </summary>
public virtual void SetWaypoint(GameObject[] points) { 
    waypoint[0] = points[0].transform; 
    waypoint[1] = points[1].transform; 
    waypoint[2] = points[2].transform; 
    waypoint[3] = points[3].transform; 
    waypoint[4] = points[4].transform; 
    waypoint[5] = points[5].transform; 
} 
} 
