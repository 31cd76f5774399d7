/*
 * Drives an enemy boat along six waypoints, each with a random offset, by setting its rigidbody
 * velocity every frame. It stops when it comes within 15 units of the player, or at the end of the
 * route when loop is off. Once stopped, it lands its crew one at a time through the SpawnPoint,
 * removing one on-board man model for each. After the last man it destroys itself and raises the
 * score. Each frame also sets the boat to the terrain height and turns it to face its target,
 * keeping only horizontal movement.
 */
using UnityEngine;

[System.Serializable]
public class SeekerLoopingBoat : MonoBehaviour
{	
	/// <summary>
	/// Awake fills slot 0 with the boat's own transform. SetWaypoint must fill all six slots before
	/// the boat reaches its first target, because moving on reads the next slot.
	/// </summary>
	Transform[] waypoint = new Transform[6];
	
	float speed = 20;
	
	public bool loop =true;
	
	Vector3 target = Vector3.zero;
	
	Vector3 moveDirection = Vector3.zero;
	
	Vector3 distFromPlayer = Vector3.zero;
	
	Vector3 velocity;
	
	public float reloadTime = 0.5F;
	
	public int ammoCount = 20;

	Transform[] guyWayPoints = new Transform[6];
	public int numberOfMen = 4;
	public GameObject manOne;
	public GameObject manTwo;
	public GameObject manThree;
	public GameObject manFour;
	float lastShot = -10.0F;
	float startTime;
	float spawnTime;
	float elapsedTime;
	GameObject player;
	int currentWaypoint;
	
	/// <summary>
	/// Only NEXTWAYPOINT, FIRING and ENDWAYPOINTREACHED do any work; the other states are inert.
	/// </summary>
	int seekState;
	const int NEXTWAYPOINT = 0;
	const int FIRING = 1;
	const int RUNNING = 2;
	const int PLAYERDIED = 3;
	const int OUTOFBULLETS = 4;
	const int RUNAWAY = 5;
	const int RUNATPLAYER = 6;
	const int ENDWAYPOINTREACHED = 7;
	
	Terrain terrain;
	public void SetSpeed (float spd)
	{
		speed = spd;
	}
	
	public void Awake ()
	{
		// spawnTime is a countdown budget for landing the next man. Starting at 3000, it is
		// reduced in the ENDWAYPOINTREACHED state.
		spawnTime = 3000F;
		elapsedTime = startTime = Time.time;	
		waypoint[0] = transform;
		seekState = NEXTWAYPOINT;
		terrain = (Terrain)Object.FindObjectOfType(typeof(Terrain));
	}
	
	public void Start ()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		target.x = waypoint[currentWaypoint].position.x ;
		target.z = waypoint[currentWaypoint].position.z;
	}
	
	public int GetNumOfMen ()
	{
		return numberOfMen;
	}
	
	public void Update ()
	{
		
		if(player)
		{
			distFromPlayer.x = player.transform.position.x - transform.position.x;
			distFromPlayer.z = player.transform.position.z - transform.position.z;
		}
		else
		{
			// With no player, the distance (50, 50) has a magnitude of about 70.7, which is above
			// the 15-unit threshold, so the boat keeps patrolling.
			distFromPlayer.x = 50;
			distFromPlayer.z = 50;
		}
		
		switch(seekState)
		{
			
		case NEXTWAYPOINT:
			if(currentWaypoint < waypoint.Length)
			{
				moveDirection.x = target.x - transform.position.x;
		        moveDirection.z = target.z - transform.position.z;
				
		        velocity = rigidbody.velocity;
				// Within 1 unit the waypoint counts as reached. The next target gets a random
				// offset of up to 5 units on x and z, and the random generator is then reseeded
				// from the whole seconds of game time.
				if(moveDirection.magnitude < 1)
				{
					currentWaypoint ++;
					if(currentWaypoint < waypoint.Length)
					{
					   target.x = waypoint[currentWaypoint].position.x + Random.Range(-5F,5F);
					   target.z = waypoint[currentWaypoint].position.z + Random.Range(-5F,5F);
					   Random.seed = (int)Time.time;
					}
				}
				else
				{
					if(distFromPlayer.magnitude < 15)
					{
						// Within 15 units of the player the boat stops and lands its men there.
						seekState = FIRING;	
					}
					else 
					{
						
						velocity = moveDirection.normalized * speed;
					}
				}
			}
			else
			{
				if(loop)
				{
					// Looping returns to the unoffset first waypoint.
					currentWaypoint = 0;
					target.x = waypoint[0].position.x;
					target.z = waypoint[0].position.z;
				}
				else
				{
					velocity = Vector3.zero;
					seekState = ENDWAYPOINTREACHED;
				}
			}
			break;
		case FIRING:
			velocity = Vector3.zero;
			seekState = ENDWAYPOINTREACHED;
			break;
		case RUNNING:
		case PLAYERDIED:
		case OUTOFBULLETS:
		case RUNAWAY:
		case RUNATPLAYER:
			break;
		case ENDWAYPOINTREACHED:
			elapsedTime = Time.time - startTime; // Store the time elapsed since the startTime.
			// elapsedTime is measured from startTime, which is reset only after a landing, so each
			// frame subtracts the total time waited so far. For example, 10 s after startTime
			// every frame removes 10 from the budget.
			spawnTime = spawnTime - elapsedTime;
			if(spawnTime < 0)
			{
				if(numberOfMen > 0)
				{
				spawnTime = 3000;
				startTime = Time.time;
				GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnBoatGuy(guyWayPoints);
				// Each man count removes a different model: 4 removes manOne, 3 manTwo and 2
				// manThree. The last man also removes the boat itself and adds 1 to the score.
				if(numberOfMen == 4)
				Destroy(manOne);
				else if(numberOfMen == 3)
				Destroy(manTwo);
				else if(numberOfMen == 2)
				Destroy(manThree);
				else
				{
						
					Destroy(manFour);
					Destroy(gameObject);
					GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(1);
				}
				numberOfMen --;
				}
			}
			break;
		}
		float height = terrain.SampleHeight(transform.position);
		var newPos = transform.position;
		newPos.y = height;
		transform.position = newPos;
		rigidbody.velocity = velocity;
		target.y = rigidbody.position.y;
		transform.LookAt(target);
	}
	
	/// <summary>
	/// Both arrays must hold at least six entries. The guy points are passed on to every landed man
	/// through SpawnBoatGuy.
	/// </summary>
	public void SetWaypoint (GameObject[] points, GameObject[] guypoints)
	{
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
		
		guyWayPoints[0] = guypoints[0].transform;
		guyWayPoints[1] = guypoints[1].transform;
		guyWayPoints[2] = guypoints[2].transform;
		guyWayPoints[3] = guypoints[3].transform;
		guyWayPoints[4] = guypoints[4].transform;
		guyWayPoints[5] = guypoints[5].transform;
	}
}  
