using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Follower rider: tracks its own two-point list while it has an officer, then charges along the
/// officer's route once leaderless.
/// </summary>
[Serializable]
public class SeekerLoopingCav : MonoBehaviour
{
	private GameObject runAwayPoint;
	private int currentWaypoint = 0;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private Vector3 velocity;
	private float lastShot = 3.0f;
	
	private GameObject officer;
	private GameObject player;
	
	private Transform[] waypoint = new Transform[2];
	private Transform[] runAwayPoints;
	
	private int currentOfficerWaypoint = 0;
	
	private float speed = 6.0f;
	public bool loop = true;
	private float range = 25.0f;
	private bool doOnce = true;
	
	private float waitTime = 1.0f;
	
	private Vector3 nextTarget;
	
	private object seekState;
	private int NEXTWAYPOINT;
	private int FIRING = 1;
	private int RUNNING = 2;
	private int PLAYERDIED = 3;
	private int OUTOFBULLETS = 4;
	private int RUNAWAY = 5;
	private int RUNATPLAYER = 6;
	private int ENDWAYPOINTREACHED = 7;
	
	private SeekerLoopingCavLead officerComp;
	private Terrain terrain;
	
	public virtual void SetSpeed(float spd) { speed = spd; }
	public virtual void Awake()
	{
		waypoint[0] = transform;		// this gameObject is the first waypoint
		animation["gallop"].speed = 6.0f;
		animation.CrossFade("gallop");
		// NEXTWAYPOINT is never assigned, so it holds 0; seekState boxes these ints and every
		// comparison uses object.Equals on the values.
		seekState = NEXTWAYPOINT;
	}
		
	public virtual void Start()
	{
		player = (GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).GetPlayerObject();
		// Start reads officer, so SetOfficer must run before the first frame or this throws.
		officerComp = officer.GetComponent(typeof(SeekerLoopingCavLead)) as SeekerLoopingCavLead;
		
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}
	
	public virtual object GetState()
	{
		return seekState;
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
			if(officer == null)
			{
				// With no officer the route is driven by runAwayPoints alone and never restarts,
				// so RUNATPLAYER ends in ENDWAYPOINTREACHED.
				loop = false;
				
				float roll = Random.Range(0.0f, 2.0f);
				roll = Mathf.Round(roll);
				
				seekState = RUNATPLAYER;
				// currentOfficerWaypoint is the last index copied from the officer, so the charge
				// resumes where the leader was.
				if(currentOfficerWaypoint < runAwayPoints.Length)
				{
					// Each target is jittered up to 10 units on x and z so riders spread out
					// instead of stacking on one point.
					nextTarget.x = runAwayPoints[currentOfficerWaypoint].position.x + Random.Range(-10.0f, 10.0f);
					nextTarget.z = runAwayPoints[currentOfficerWaypoint].position.z + Random.Range(-10.0f, 10.0f);
					// Reseeding with whole seconds makes riders that pick targets in the same
					// second get the same jitter.
					Random.seed = (int)Time.time;
				}
			}
			
			// waypoint holds only this rider and the clone point, so it advances twice and then
			// waits for loop to reset it to 0.
			if(currentWaypoint < waypoint.Length && officer)
			{
				currentOfficerWaypoint = (officer.GetComponent(typeof(SeekerLoopingCavLead)) as SeekerLoopingCavLead).GetCurrentWayPoint();
				target.x = waypoint[currentWaypoint].position.x;
				target.z = waypoint[currentWaypoint].position.z;
				moveDirection.x = target.x-transform.position.x;		// move TOWARDS the next waypoint...
				moveDirection.z = target.z-transform.position.z;
				velocity = rigidbody.velocity;
				
// If you're close to the next waypoint, go to the next one (or stop if none left):
				if(moveDirection.magnitude < 1)
				{
					currentWaypoint ++;
				}
				else
				{
					velocity = moveDirection.normalized * speed;
					animation.CrossFade("gallop");
				}
			}
			else
			{
				if(loop)
				{
					currentWaypoint = 0;		// or, just start from the begining
				}
			}
		}
		else if(object.Equals(state, RUNATPLAYER))
		{
			if(currentOfficerWaypoint < runAwayPoints.Length)
			{//if all the runaway points have not been reached.
				target.x = nextTarget.x;
				target.z = nextTarget.z;
				moveDirection.x = target.x-transform.position.x;		// move TOWARDS the next waypoint...
				moveDirection.z = target.z-transform.position.z;
				velocity = rigidbody.velocity;

				if(moveDirection.magnitude < 1)
				{
					currentOfficerWaypoint ++;
					if(currentOfficerWaypoint < runAwayPoints.Length)
					{
						nextTarget.x = runAwayPoints[currentOfficerWaypoint].position.x + Random.Range(-10.0f, 10.0f);
						nextTarget.z = runAwayPoints[currentOfficerWaypoint].position.z + Random.Range(-10.0f, 10.0f);
						Random.seed = (int)Time.time;
					}
				}
				else
				{
					// otherwise move towards it:
					velocity = moveDirection.normalized * speed;
				}
			}
			else
			{//if all the runaway points have been reached
				if(loop)
				{
					currentOfficerWaypoint = 0;		// or, just start from the begining
				}
				else
				{
					velocity = Vector3.zero;
					seekState = ENDWAYPOINTREACHED;
				}	
			}
		}
		else if(object.Equals(state, ENDWAYPOINTREACHED))
		{
			// Reaching the last point counts as a kill because the rider leaves the field here.
			Debug.Log("non cav lead endwaypoint");
			(GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).UpKillAmount();
			Destroy(gameObject);
		}
		
		if(player)
		{
			// Snap to the terrain surface before applying velocity so the rider never sinks or
			// floats.
			float height = terrain.SampleHeight(transform.position);
			Vector3 pos = transform.position;
			pos.y = height;
			transform.position = pos;
			rigidbody.velocity = velocity;
	
			// Flattening target.y keeps LookAt from tilting the model up or down.
			target.y = rigidbody.position.y;
			transform.LookAt(target);
		}
		
	}//end of function update.

	/// <summary>
	/// Caches the officer's route as the path to use if the officer is later destroyed.
	/// </summary>
	public virtual void SetOfficer(GameObject newOfficer, float newRange)
	{
		officer = newOfficer;
		range = newRange;
		runAwayPoints = (officer.GetComponent(typeof(SeekerLoopingCavLead)) as SeekerLoopingCavLead).GetWayPoints();
	}

	public virtual void SetWaypointClone(object point)
	{
		waypoint[0] = transform;		// this gameObject is the first waypoint
		waypoint[1] = (Transform)point;
	}

	public virtual void Main() {}

}
