/*
 * Drives a foot soldier along a six-point route, then has it stop and shoot at the player or, as a
 * flag man, simply stand. Awake and SetWaypoint fill the route, and Start reads the first target
 * from it. Each Update first refreshes the distance to the player, then runs the branch for the
 * current seekState, then snaps the body to the terrain and applies the chosen velocity and
 * facing. Walking switches to FIRING (or to ENDWAYPOINTREACHED for a flag man) on passing the last
 * point or on coming within 15 units of the player, and no shown code moves it back.
 */
using System;

[Serializable]
public class SeekerLoopingOfficer : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Awake puts this object's own transform in slot 0. SetWaypoint overwrites all six slots, so
	/// without it the first target is the starting spot.
	/// </summary>
	private UnityEngine.Transform[] waypoint = new UnityEngine.Transform[6];

	private float speed = 1.9f;

	public bool loop = true;

	private UnityEngine.Vector3 target = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 distFromPlayer = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 velocity;

	public float reloadTime = 0.5f;

	public int ammoCount = 20;

	private UnityEngine.GameObject player;

	private int currentWaypoint = 0;

	/// <summary>
	/// Starting at -10 lets the reload check pass at once: with reloadTime 0.5, Time.time only has
	/// to exceed -9.5.
	/// </summary>
	private float lastShot = -10f;

	/// <summary>
	/// Only decreases while FIRING, and a shot needs it below zero, so the officer holds fire for
	/// about one second of firing frames.
	/// </summary>
	private float waitTime = 1f;

	/// <summary>
	/// Holds one of the int state codes below and is compared with object.Equals, so new states
	/// must stay ints.
	/// </summary>
	private object seekState;

	private int NEXTWAYPOINT = 0;

	private int FIRING = 1;

	private int RUNNING = 2;

	private int PLAYERDIED = 3;

	private int OUTOFBULLETS = 4;

	private int RUNAWAY = 5;

	private int RUNATPLAYER = 6;

	private int ENDWAYPOINTREACHED = 7;

	/// <summary>
	/// Only the else branch of the shot check clears this, which can happen only on a FIRING frame
	/// where CheckPlayer is true. Until then no shot is possible.
	/// </summary>
	private bool doOnce = true;

	public bool isFlagMan = false;

	public UnityEngine.GameObject musketFire;

	public UnityEngine.Transform musketPos;

	public UnityEngine.AudioClip gunFire;

	private UnityEngine.Terrain terrain;

	public virtual void SetSpeed(float spd)
	{
		speed = spd;
	}

	public virtual void Awake()
	{
		// The route starts at the spawn position, and the walk cycle plays at four times its
		// normal rate.
		waypoint[0] = transform;
		seekState = NEXTWAYPOINT;
		animation["walk-armed"].speed = 4f;
	}

	public virtual void Start()
	{
		player = ((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
		// The first target is taken from slot 0 with no random offset, unlike the later points.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
		terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Terrain));
	}

	public virtual void Update()
	{
		// The player is checked before the state dispatch. A missing player forces PLAYERDIED, so
		// FIRING never reads player.transform. The fallback offset (50, 50) has a length of about
		// 70.7, well beyond the 15-unit range.
		if (player)
		{
			distFromPlayer.x = player.transform.position.x - transform.position.x;
			distFromPlayer.z = player.transform.position.z - transform.position.z;
		}
		else
		{
			distFromPlayer.x = 50;
			distFromPlayer.z = 50;
			seekState = PLAYERDIED;
			animation.CrossFade("stand");
		}
		object state = seekState;
		if (object.Equals(state, NEXTWAYPOINT))
		{
			if (currentWaypoint < waypoint.Length)
			{
				// Only x and z are set and y stays 0, so arrival within 1 unit is measured on the
				// ground plane.
				moveDirection.x = target.x - transform.position.x;
				moveDirection.z = target.z - transform.position.z;
				// Arrival and state-change frames keep the body's current velocity, because only
				// the walking branch replaces it.
				velocity = rigidbody.velocity;
				if (!(moveDirection.magnitude >= 1))
				{
					currentWaypoint++;
					if (currentWaypoint < waypoint.Length)
					{
						// The offset of ±5 per axis makes a waypoint at (100, 40) become any
						// target from 95 to 105 on x and 35 to 45 on z. The reseed just after this
						// affects later draws, not these.
						target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5f, 5f);
						target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5f, 5f);
						UnityEngine.Random.seed = (int)UnityEngine.Time.time;
					}
					else if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						animation.CrossFade("stand-fire");
					}
				}
				else if (!(distFromPlayer.magnitude >= 15))
				{
					if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						animation.CrossFade("stand-fire");
					}
				}
				else
				{
					velocity = moveDirection.normalized * speed;
					animation.CrossFade("walk-armed");
				}
			}
			else
			{
				UnityEngine.Debug.Log("end waypoint reached");
				if (loop)
				{
					currentWaypoint = 0;
				}
				else
				{
					velocity = UnityEngine.Vector3.zero;
					if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						animation.CrossFade("stand-fire");
					}
				}
			}
		}
		else
		{
			if (object.Equals(state, FIRING))
			{
				velocity = UnityEngine.Vector3.zero;
				target.x = player.transform.position.x;
				target.z = player.transform.position.z;
				velocity = (player.transform.position - transform.position).normalized * speed;
				if (((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
				{
					// All four conditions must hold: the reload time has passed since lastShot,
					// ammo is left, doOnce is cleared and waitTime is negative. For example, a
					// shot at t=12 blocks the next one until after t=12.5.
					if (!(UnityEngine.Time.time <= reloadTime + lastShot) && ammoCount > 0 && !doOnce && !(waitTime >= 0))
					{
						SendMessage("Fire");
						animation.CrossFade("stand-fire");
						if (musketFire)
						{
							audio.PlayOneShot(gunFire);
							UnityEngine.Random.seed = (int)UnityEngine.Time.time;
							// The pitch varies from 0.9 to 1.1 so that repeated shots do not sound
							// identical.
							audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
							UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(musketFire, musketPos.position, transform.rotation);
							// The muzzle effect is spawned at musketPos and removed after 5
							// seconds.
							UnityEngine.Object.Destroy(clone, 5f);
						}
						lastShot = UnityEngine.Time.time;
						ammoCount--;
					}
					else
					{
						doOnce = false;
						// With no ammo left the officer switches to the idle pose but stays in
						// FIRING.
						if (ammoCount <= 0)
						{
							animation.CrossFade("stand");
						}
					}
				}
				// This overwrites the velocity set toward the player, so a firing officer stands
				// still and only turns, because target now holds the player's position.
				velocity = UnityEngine.Vector3.zero;
				waitTime -= UnityEngine.Time.deltaTime;
			}
			else
			{
				if (object.Equals(state, ENDWAYPOINTREACHED))
				{
					if (isFlagMan)
					{
						animation.CrossFade("stand");
					}
				}
			}
		}
		// With no player, or once ENDWAYPOINTREACHED is set, this script stops writing position,
		// velocity and facing.
		if (player && !object.Equals(seekState, ENDWAYPOINTREACHED))
		{
			// Needs a Terrain in the scene, found in Start. The body's height is set to the ground
			// height under it each frame.
			float height = terrain.SampleHeight(transform.position);
			UnityEngine.Vector3 newPos = transform.position;
			newPos.y = height;
			transform.position = newPos;
			rigidbody.velocity = velocity;
			// The target's height is matched to the body so that LookAt only turns about the
			// vertical axis.
			target.y = rigidbody.position.y;
			transform.LookAt(target);
		}
	}

	public virtual object GetState()
	{
		return seekState;
	}

	public virtual UnityEngine.Transform[] GetWayPoints()
	{
		return waypoint;
	}

	public virtual int GetCurrentWayPoint()
	{
		return currentWaypoint;
	}

	public virtual void SetWaypoint(UnityEngine.GameObject[] points)
	{
		// points must hold at least six objects, and slot 0 replaces the spawn position set in
		// Awake.
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
	}

	public virtual void Main()
	{
	}
}
