using System;

/// <summary>
/// Walks six waypoints, then stops to fire at the player; a flag man stands instead of firing.
/// Movement is on the XZ plane and height is snapped to the terrain each frame.
/// </summary>
[Serializable]
public class SeekerLoopingOfficer : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Slot 0 is this officer's own transform until SetWaypoint replaces it, so an unset route
	/// starts where the officer stands.
	/// </summary>
	private UnityEngine.Transform[] waypoint = new UnityEngine.Transform[6];

	private float speed = 1.9f;

	public bool loop = true;

	private UnityEngine.Vector3 target = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 distFromPlayer = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 velocity = default(UnityEngine.Vector3);

	public float reloadTime = 0.5f;

	public int ammoCount = 20;

	private UnityEngine.GameObject player;

	private int currentWaypoint = 0;

	private float lastShot = -10f;

	private float waitTime = 1f;

	/// <summary>
	/// Holds one of the int state codes below and is compared through the Boo runtime equality
	/// helper, so new states must stay ints.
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
		waypoint[0] = ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform;
		// Set in Awake so Update never sees a null state, even on the first frame.
		seekState = NEXTWAYPOINT;
		((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation["walk-armed"].speed = 4f;
	}

	public virtual void Start()
	{
		player = ((SpawnPoint)((UnityEngine.GameObject)UnityEngine.GameObject.Find("SpawnPoint")).GetComponent(typeof(SpawnPoint))).GetPlayerObject();
		// Only X and Z are taken; Y is set from the rigidbody each frame before LookAt so the
		// officer never tilts.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
		terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Terrain));
	}

	public virtual void Update()
	{
		if ((bool)player)
		{
			distFromPlayer.x = player.transform.position.x - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position.x;
			distFromPlayer.z = player.transform.position.z - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position.z;
		}
		else
		{
			// A fixed 50,50 offset (about 70 units) keeps the player out of the 15-unit firing
			// range once the player object is gone.
			distFromPlayer.x = 50;
			distFromPlayer.z = 50;
			seekState = PLAYERDIED;
			((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
		}
		object obj = seekState;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, NEXTWAYPOINT))
		{
			if (currentWaypoint < UnityScript.Lang.Extensions.get_length(waypoint))
			{
				moveDirection.x = target.x - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position.x;
				moveDirection.z = target.z - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position.z;
				velocity = ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.velocity;
				// Within 1 unit on the XZ plane counts as arrival at the waypoint.
				if (!(moveDirection.magnitude >= 1))
				{
					currentWaypoint++;
					if (currentWaypoint < UnityScript.Lang.Extensions.get_length(waypoint))
					{
						// Each later waypoint is jittered by up to 5 units per axis, so officers
						// sharing a route spread out.
						target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5f, 5f);
						target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5f, 5f);
						// Reseeding from whole seconds gives every officer that arrives within the
						// same second the same next offsets.
						UnityEngine.Random.seed = (int)UnityEngine.Time.time;
					}
					else if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand-fire");
					}
				}
				else if (!(distFromPlayer.magnitude >= 15))
				{
					if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand-fire");
					}
				}
				else
				{
					velocity = moveDirection.normalized * speed;
					((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("walk-armed");
				}
			}
			else
			{
				UnityEngine.Debug.Log((object)"end waypoint reached");
				if (loop)
				{
					// Looping resets to 0 without updating target, so the next frame still heads
					// for the last target.
					currentWaypoint = 0;
				}
				else
				{
					velocity = UnityEngine.Vector3.zero;
					if (isFlagMan)
					{
						seekState = ENDWAYPOINTREACHED;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
					}
					else
					{
						seekState = FIRING;
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand-fire");
					}
				}
			}
		}
		else
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, FIRING))
			{
				velocity = UnityEngine.Vector3.zero;
				// The player is dereferenced here with no check; this state is only reached while
				// the player existed.
				target.x = player.transform.position.x;
				target.z = player.transform.position.z;
				velocity = (player.transform.position - ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position).normalized * speed;
				if (((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
				{
					// All four must hold. doOnce skips the first eligible frame, and waitTime (1
					// s, drained below) must run out before the first shot.
					if (!(UnityEngine.Time.time <= reloadTime + lastShot) && ammoCount > 0 && !doOnce && !(waitTime >= 0))
					{
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).SendMessage("Fire");
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand-fire");
						if ((bool)musketFire)
						{
							((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).audio.PlayOneShot(gunFire);
							UnityEngine.Random.seed = (int)UnityEngine.Time.time;
							((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
							UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)musketFire, musketPos.position, ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.rotation);
							// The muzzle effect clone is removed after 5 seconds.
							UnityEngine.Object.Destroy((UnityEngine.Object)clone, 5f);
						}
						lastShot = UnityEngine.Time.time;
						ammoCount--;
					}
					else
					{
						doOnce = false;
						if (ammoCount <= 0)
						{
							((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
						}
					}
				}
				// Velocity is zeroed after the aiming step, so a firing officer never moves.
				velocity = UnityEngine.Vector3.zero;
				waitTime -= UnityEngine.Time.deltaTime;
			}
			else
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, ENDWAYPOINTREACHED))
				{
					if (isFlagMan)
					{
						((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).animation.CrossFade("stand");
					}
				}
			}
		}
		// Once in ENDWAYPOINTREACHED the officer is no longer snapped to the ground or turned.
		if ((bool)player && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(seekState, ENDWAYPOINTREACHED))
		{
			float height = terrain.SampleHeight(((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position);
			UnityEngine.Vector3 newPos = ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position;
			newPos.y = height;
			((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.position = newPos;
			((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.velocity = velocity;
			target.y = ((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).rigidbody.position.y;
			((UnityEngine.Component)(UnityEngine.MonoBehaviour)this).transform.LookAt(target);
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

	/// <summary>
	/// Needs at least six points; fewer throws on the missing index.
	/// </summary>
	public virtual void SetWaypoint(UnityEngine.GameObject[] points)
	{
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
