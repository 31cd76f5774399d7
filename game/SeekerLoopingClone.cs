using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Foot soldier: follows its two-point list while it has an officer, fires when the player is
/// within range, and charges or flees when leaderless.
/// </summary>
[Serializable]
public class SeekerLoopingClone : MonoBehaviour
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
	
	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	
	private float speed = 1.9f;
	private float runSpeed = 3.5f;
	
	public bool loop = true;
	private float range = 25.0f;
	private bool doOnce = true;
	
	public GameObject musketFire;
	public Transform musketPos;
	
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
	
	public AudioClip musketFireSnd;
	
	private SeekerLoopingOfficer officerComp;
	private Terrain terrain;
	
	public virtual void SetSpeed(float spd) { speed = spd; }
	public virtual void SetRunSpeed(float spd) { runSpeed = spd; }
	public virtual void Awake()
	{
		waypoint[0] = transform;		// this gameObject is the first waypoint
		animation["walk-armed"].speed = 4.0f;
		animation.CrossFade("walk-armed");
		seekState = NEXTWAYPOINT;
	}
		
	public virtual void Start()
	{
		player = (GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).GetPlayerObject();
		officerComp = officer.GetComponent(typeof(SeekerLoopingOfficer)) as SeekerLoopingOfficer;
		
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}
	
	public virtual object GetState()
	{
		return seekState;
	}
	
	public virtual void Update()
	{
		// Once the officer finishes its route, every soldier switches to firing regardless of its
		// own state.
		if(object.Equals(officerComp.GetState(), ENDWAYPOINTREACHED))
		{
			seekState = FIRING;
		}
		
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
			animation.CrossFade("stand");			
		}		

		object state = seekState;
		if(object.Equals(state, NEXTWAYPOINT))	// look for, and go to next waypoint. //if ai first spawns.
		{
			// Round of a 0 to 2 float gives 0 about a quarter of the time, so roughly one in four
			// leaderless soldiers flees.
			if(officer == null)
			{
				float roll = Random.Range(0.0f, 2.0f);
				roll = Mathf.Round(roll);
				
				if(roll == 0)
				{
					seekState = RUNAWAY;
					// Stepping back one index makes RUNAWAY retrace the officer's route toward its
					// start.
					if(currentOfficerWaypoint > 0) currentOfficerWaypoint --;
					(GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).UpKillAmount();
				}
				else
				{
					seekState = RUNATPLAYER;
					if(currentOfficerWaypoint < runAwayPoints.Length)
					{
						nextTarget.x = runAwayPoints[currentOfficerWaypoint].position.x + Random.Range(-10.0f, 10.0f);
						nextTarget.z = runAwayPoints[currentOfficerWaypoint].position.z + Random.Range(-10.0f, 10.0f);
						Random.seed = (int)Time.time;
					}
					else
					{
						seekState = FIRING;
					}
				}
				// Both the flee and the charge move at run speed.
				speed = runSpeed;
				animation.CrossFade("run");			
				animation["run"].speed = 4.0f;
			}//end of if officer==null
			
			if(currentWaypoint < waypoint.Length && officer)
			{
				currentOfficerWaypoint = (officer.GetComponent(typeof(SeekerLoopingOfficer)) as SeekerLoopingOfficer).GetCurrentWayPoint();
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
				else if(distFromPlayer.magnitude < range)	// if he's close to the player stop and shoot!
				{
					animation.CrossFade("stand-fire");
					seekState = FIRING;
				}
				else
				{
					velocity = moveDirection.normalized * speed;
					animation.CrossFade("walk-armed");
				}
			}
			else
			{
				if(loop)
				{
					currentWaypoint = 0;		// or, just start from the begining
				}
				else
				{
					velocity = Vector3.zero;
					seekState = ENDWAYPOINTREACHED;
				}	
			}
		}
		else if(object.Equals(state, FIRING))	// stop and fire on the player. but go to the next waypoint if player not within range.
		{
			velocity = Vector3.zero;
			target.x = player.transform.position.x;
			target.z = player.transform.position.z;
			// This velocity is overwritten with zero below whenever the player is more than 3
			// units away, so the soldier only closes in when already that near.
			velocity = (player.transform.position - transform.position).normalized * speed;
			if(distFromPlayer.magnitude > 3)
			{
				if((GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).CheckPlayer())	// checks the player to see if a bullet has hit him
				{
					// doOnce and waitTime delay the first shot: doOnce clears on the first failed
					// check, and waitTime needs a second of FIRING to pass below zero.
					if(Time.time > reloadTime+lastShot && ammoCount > 0 && doOnce == false && waitTime < 0)
					{
						SendMessage("Fire");
						audio.PlayOneShot(musketFireSnd);
						Random.seed = (int)Time.time;
						// Pitch varies plus or minus 10 percent so volleys do not sound identical.
						audio.pitch = Random.Range(0.9f, 1.1f);
						animation.CrossFade("stand-fire");
						if(musketFire)
						{
							GameObject muzzleFlash = (GameObject)Instantiate(musketFire, musketPos.position, transform.rotation);//flash while firing a musket
							// The muzzle flash is removed after 5 seconds.
							Destroy(muzzleFlash, 5);
						}
						lastShot = Time.time;
						ammoCount--;
					}
					else
					{
						doOnce = false;
						if(ammoCount <= 0)
						{
							animation.CrossFade("stand");
						}
					}
				}
				
				velocity = Vector3.zero;
			}
			waitTime -= Time.deltaTime;
		}
		else if(object.Equals(state, OUTOFBULLETS))
		{
			// Post-decrement: currentWaypoint gets the old index and currentOfficerWaypoint drops
			// by one.
			currentWaypoint = currentOfficerWaypoint --;
			seekState = RUNAWAY;
		}
		else if(object.Equals(state, RUNAWAY))
		{
			// currentOfficerWaypoint must stay in range here; the soldier is destroyed once it
			// reaches 0.
			target.x = runAwayPoints[currentOfficerWaypoint].position.x;
			target.z = runAwayPoints[currentOfficerWaypoint].position.z;
			moveDirection.x = target.x-transform.position.x;		// move TOWARDS the next waypoint...
			moveDirection.z = target.z-transform.position.z;
			velocity = rigidbody.velocity;

			if(moveDirection.magnitude < 1)
			{
				currentOfficerWaypoint --;	// back to the nextWaypoint look up loop		
			}
			else
			{
				// otherwise move towards it:
				velocity = moveDirection.normalized * speed; 	
			}					
			if(currentOfficerWaypoint <= 0)
			{
				Destroy(gameObject);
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
					else
					{
						seekState = FIRING;
						animation.CrossFade("stand-fire");
					}	
				}
				else
				{
					// The charge uses a fixed 25 units, not the range set by SetOfficer.
					if(distFromPlayer.magnitude < 25)	// if he's close to the player stop and shoot!
					{
						//updated the seek state.
						seekState = FIRING;
						animation.CrossFade("stand-fire");
					}//off if player is close
					else
					{//player is not close 
						// otherwise move towards it:
						velocity = moveDirection.normalized * speed; 
					}	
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
		
		// Without a player no movement is applied, so the soldier stays put playing "stand".
		if(player)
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

	public virtual void SetOfficer(GameObject newOfficer, float newRange)
	{
		officer = newOfficer;
		range = newRange;
		runAwayPoints = (officer.GetComponent(typeof(SeekerLoopingOfficer)) as SeekerLoopingOfficer).GetWayPoints();
	}

	public virtual void SetWaypointClone(object point)
	{
		waypoint[0] = transform;		// this gameObject is the first waypoint
		waypoint[1] = (Transform)point;
	}

	public virtual void Main() {}

}//end of class
