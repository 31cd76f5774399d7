/*
 * Drives a ground enemy that heads for the landing point nearest to where it starts, fires at the
 * player once close, and stays on the terrain surface. Start picks that landing point and aims at
 * a spot jittered up to 2 units from it on X and Z; it needs a "SpawnPoint" object and a Terrain
 * in the scene. Each Update measures the horizontal offset to the player and then branches on the
 * boxed int held in seekState. After the state step, the boat snaps to terrain height, pushes
 * velocity into the rigidbody and faces target.
 */
using UnityEngine;

[System.Serializable]
public class SharkBoatGuy : MonoBehaviour {
private Transform[] waypoint = new Transform[6];
private float speed = 4;

public bool loop = true;

private Vector3 target = Vector3.zero;
private Vector3 moveDirection = Vector3.zero;
private Vector3 distFromPlayer = Vector3.zero;
private Vector3 velocity;

public float reloadTime = 0.5f;
public int ammoCount = 20;
private GameObject player;

private int currentWaypoint;
private float lastShot = -10.0f;
 

private object seekState; 
private int NEXTWAYPOINT = 0;
private int FIRING = 1;
private int RUNNING = 2;
private int PLAYERDIED = 3;
private int OUTOFBULLETS = 4;
private int RUNAWAY = 5;
private int RUNATPLAYER = 6;
private int ENDWAYPOINTREACHED = 7;

public Transform[] landingPoints;
private Transform targetLanding;

private float terrainBaseY;
private Terrain terrain;

public virtual void SetSpeed(float spd) {
		speed = spd;
	}
	
public virtual void Awake () {
waypoint[0] = transform;
animation["run"].speed = 4;
seekState = NEXTWAYPOINT; 
} 

public virtual void Start () {

    player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
   
    // minDistance is an int, so each winning distance is truncated. For example, a point at 12.7
    // stores 12, and a later point at 12.3 does not replace it. No point 1000 or more units away
    // is ever picked.
    int minDistance = 1000; 
    float distToLanding; 
    for(int i = 0; i < landingPoints.Length; i++){ 
        distToLanding = Vector3.Distance(transform.position, landingPoints[i].position); 
        if (distToLanding < minDistance){ 
            minDistance = (int)distToLanding; 
            targetLanding = landingPoints[i]; 
        } 
    } 
     
    target.x = targetLanding.position.x + Random.Range(-2f, 2f); 
    target.z = targetLanding.position.z + Random.Range(-2f, 2f); 
    
    terrain = (Terrain)FindObjectOfType(typeof(Terrain)); 
    terrainBaseY = terrain.GetPosition().y; 
    } 
     
    public virtual void Update() 
    { 
     // A destroyed or missing player tests false here. The fallback offset of 50,50 has a
     // magnitude near 70.7, beyond both the 15 and 3 thresholds. No branch below handles
     // PLAYERDIED, so velocity keeps its last value.
     if(player){   
    distFromPlayer.x = player.transform.position.x - transform.position.x;
    distFromPlayer.z = player.transform.position.z - transform.position.z;
    }
    else{
        distFromPlayer.x = 50;
        distFromPlayer.z = 50;
        seekState = PLAYERDIED;
        animation.CrossFade("stand");
   }
    
   
    // object.Equals compares the boxed ints by value, so the boxed 0 in seekState matches
    // NEXTWAYPOINT.
    object state = seekState;
    
    if (object.Equals(state, NEXTWAYPOINT))
    {

// If we are not at the end of our waypoints, move towards the next one
    if (currentWaypoint < waypoint.Length)
    {
    
    moveDirection.x = target.x - transform.position.x;
    moveDirection.z = target.z - transform.position.z;

    velocity = rigidbody.velocity;
    
       // Within 1 unit of target, the boat keeps the rigidbody's current velocity taken just
       // above.
       if (moveDirection.magnitude < 1)
                {
                Random.seed = (int)Time.time;
                      }
        
       else if(distFromPlayer.magnitude < 15){
               seekState = FIRING;

       }
        else
            {
                
                velocity = moveDirection.normalized * speed;
                animation.CrossFade("run");

            }
   }
  
  else
  {
    // if we are at the end of our waypoints, stop and fire
   velocity = Vector3.zero;

   seekState = FIRING;
 
  }
  
  }
  else if (object.Equals(state, FIRING))
  {
   velocity = Vector3.zero;

    target.x = player.transform.position.x;
    target.z = player.transform.position.z;
    velocity = (player.transform.position - transform.position).normalized * speed;
    if(distFromPlayer.magnitude<=3){
    seekState = RUNNING;

    }
    else{
    // lastShot starts at -10, so the first shot can come at once. After a shot at 3.0 with
    // reloadTime 0.5, the next is allowed only after 3.5.
    if(((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer() && Time.time > (reloadTime + lastShot) && ammoCount > 0){
     
        SendMessage("Fire");
        animation.CrossFade("stand-fire");
 
        lastShot = Time.time;
        ammoCount--;
        }
    
 velocity = Vector3.zero;
    }
 
  }

  // SampleHeight is relative to the terrain's own position, so the terrain's base Y is added.
  float groundHeight = terrain.SampleHeight(transform.position) + terrainBaseY; 
    Vector3 position = transform.position;
    position.y = groundHeight;
    transform.position = position;

    rigidbody.velocity = velocity;

    // Matching Y makes LookAt turn the boat only about the vertical axis.
    target.y = rigidbody.position.y;
	transform.LookAt(target);
    
}
}
