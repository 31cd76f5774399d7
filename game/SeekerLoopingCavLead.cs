using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Leader rider: walks six waypoints that followers copy, and is removed at the end of the route.
/// </summary>
[Serializable]
public class SeekerLoopingCavLead : MonoBehaviour
{
	private Transform[] waypoint = new Transform[6];
	
	private float speed = 6.0f;
	public bool loop = true;
		
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private Vector3 velocity;
	
	private GameObject player;

	private int currentWaypoint;
 	
	private float lastShot = -10.0f;
	
	private float waitTime = 1.0f;
	
	private object seekState;
	private int NEXTWAYPOINT;
	private int FIRING = 1;
	private int RUNNING = 2;
	private int PLAYERDIED = 3;
	private int OUTOFBULLETS = 4;
	private int RUNAWAY = 5;
	private int RUNATPLAYER = 6;
	private int ENDWAYPOINTREACHED = 7;

	private bool doOnce = true;
	public bool isFlagMan = false;
	
	public AudioClip bugleAudio;
	
	private Terrain terrain;
	
	public virtual void SetSpeed(float spd) { speed = spd; }
	public virtual void Awake()
	{
		waypoint[0] = transform;		// this gameObject is the first waypoint
		seekState = NEXTWAYPOINT;
		animation["gallop"].speed = 6.0f;
		animation.CrossFade("gallop");
	}
		
	public virtual void Start()
	{
		player = (GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).GetPlayerObject();
		// Needs SetWaypoint to have filled the array before Start; index 0 is this transform until
		// then.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
		
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
		
		audio.PlayOneShot(bugleAudio);
		// The bugle plays once, then the looping clip starts 5 to 6.5 seconds later on the same
		// source.
		Invoke("PlayLoop", Random.Range(5.0f, 6.5f));
	}
	
	public virtual void PlayLoop()
	{
		AudioSource source = audio;
		source.loop = true;
		source.Play();
	}
	
	public virtual void Update()
	{
//AI for cav and does all the waypoints.	
		
		if(player)
		{//if the player is not dead
			distFromPlayer.x = player.transform.position.x - transform.position.x;
			distFromPlayer.z = player.transform.position.z - transform.position.z;
		}
		else
		{
			distFromPlayer.x = 50;//set the distance to high.
			distFromPlayer.z = 50;//set the distance to high.
			seekState = PLAYERDIED;//then set the states to player died.
		}		

		object state = seekState;
		if(object.Equals(state, NEXTWAYPOINT))	// look for, and go to next waypoint. //if ai first spawns.
		{
			if(currentWaypoint < waypoint.Length)
			{
// if we've not reached the next turning point yet, get a new heading direction:				
				moveDirection.x = target.x-transform.position.x;		// move TOWARDS the next waypoint...
				moveDirection.z = target.z-transform.position.z;
				velocity = rigidbody.velocity;
				
				if(moveDirection.magnitude < 1)
				{
					// GetCurrentWayPoint exposes this index, so followers read the leader's
					// progress after this increment.
					currentWaypoint ++;	// back to the nextWaypoint look up loop
					if(currentWaypoint < waypoint.Length)
					{
						target.x = waypoint[currentWaypoint].position.x;
						target.z = waypoint[currentWaypoint].position.z;
						Random.seed = (int)Time.time;
					}
					else
					{
						// Only the flag man ends through ENDWAYPOINTREACHED; other leaders hit the
						// branch below on the next frame.
						if(isFlagMan)
						{
							seekState = ENDWAYPOINTREACHED;//this is used for the flag man and AILeader
						}
					}
					
				}
				else
				{
					// otherwise move towards it:
					velocity = moveDirection.normalized * speed; 							
					animation.CrossFade("gallop");					
				}
			}
			else
			{
				Debug.Log("end waypoint reached");
				(GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).UpKillAmount();
				// Destroy is deferred to end of frame, so the loop branch below still runs this
				// frame.
				Destroy(gameObject);
				if(loop)
				{
					currentWaypoint = 0;		// or, just start from the begining
				}
				else
				{
					velocity = Vector3.zero;
				}	
			}	
		}
		else if(object.Equals(state, ENDWAYPOINTREACHED))
		{
			(GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).UpKillAmount();
			Destroy(gameObject);
		}
		
		// Skip movement once the route has ended so a destroyed leader is not pushed this frame.
		if(player && !object.Equals(seekState, ENDWAYPOINTREACHED))
		{
			float height = terrain.SampleHeight(transform.position);
			Vector3 pos = transform.position;
			pos.y = height;
			transform.position = pos;
			rigidbody.velocity = velocity;
	
			target.y = rigidbody.position.y;
			transform.LookAt(target);
		}
		
	}//end of function update.
	
	public virtual object GetState()
	{
		return seekState;
	}
	
	public virtual Transform[] GetWayPoints()
	{
		return waypoint;
	}
	
	public virtual int GetCurrentWayPoint()
	{
		return currentWaypoint;
	}
		
	/// <summary>
	/// Expects at least six points; fewer throws, extras are ignored.
	/// </summary>
	public virtual void SetWaypoint(GameObject[] points)
	{
		waypoint[0] = points[0].transform;		// this gameObject is the first waypoint
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
	}

	public virtual void Main() {}

}//end of class
