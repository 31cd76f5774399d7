/*
 * Moves a ship along a five-point route, has it anchor and release boats through SpawnPoint, then
 * sends it off along a second route found by name in the scene. seekState moves from NEXTWAYPOINT
 * to ENDWAYPOINTREACHED (only when loop is false), then to MOVEOFF once numberOfBoats reaches
 * zero. Coming within 15 units of the player while walking or leaving switches to FIRING, which
 * the shown code never exits. After each state step, Update sets the height from the terrain,
 * applies velocity and turns the hull toward target with Slerp.
 */
using System;

[Serializable]
public class SeekerLoopingShip : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// SetWaypoint fills this before Start reads slot 0. The anchored branch replaces it with a
	/// six-point leaving route.
	/// </summary>
	private UnityEngine.Transform[] waypoint = new UnityEngine.Transform[5];

	private float speed = 20;

	public bool loop = true;

	private UnityEngine.Vector3 target = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 distFromPlayer = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 velocity;

	/// <summary>
	/// Each spawn decrements this. A value of 0 leaves at once without spawning, and a negative
	/// value neither spawns nor leaves.
	/// </summary>
	public int numberOfBoats = 3;

	private float startTime;

	private float spawnTime;

	private float elapsedTime;

	private UnityEngine.GameObject player;

	private int currentWaypoint = 0;

	private float lastShot = -10f;

	public float reloadTime = 0.5f;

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

	public float smooth = 1f;

	private UnityEngine.Terrain terrain;

	public virtual void SetSpeed(float spd)
	{
		speed = spd;
	}

	public virtual object GetState()
	{
		return seekState;
	}

	public virtual void Awake()
	{
		spawnTime = 8000f;
		// startTime set here is also the base for the first spawn interval, even if anchoring
		// happens much later.
		startTime = UnityEngine.Time.time;
		elapsedTime = startTime;
		seekState = NEXTWAYPOINT;
		terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.Terrain));
	}

	public virtual void Start()
	{
		player = ((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
		// SetWaypoint must have run before this, or slot 0 is still null.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
		target.y = rigidbody.position.y;
		transform.LookAt(target);
	}

	public virtual void Update()
	{
		// Unlike the officer, a missing player leaves the state unchanged. The offset of length
		// about 70.7 only keeps the 15-unit check from triggering.
		if (player)
		{
			distFromPlayer.x = player.transform.position.x - transform.position.x;
			distFromPlayer.z = player.transform.position.z - transform.position.z;
		}
		else
		{
			distFromPlayer.x = 50;
			distFromPlayer.z = 50;
		}
		object state = seekState;
		if (!object.Equals(state, NEXTWAYPOINT))
		{
			// FIRING stops the ship and fires on the player; the other listed states have no
			// handler.
			if (!object.Equals(state, FIRING) && !object.Equals(state, RUNNING) && !object.Equals(state, PLAYERDIED) && !object.Equals(state, OUTOFBULLETS) && !object.Equals(state, RUNAWAY) && !object.Equals(state, RUNATPLAYER))
			{
				if (object.Equals(state, ENDWAYPOINTREACHED))
				{
					// Each frame subtracts the whole time since startTime, not the frame time, so
					// the countdown speeds up. At a steady 60 fps it loses about 30·t² after t
					// seconds, and 8000 runs out about 16 seconds after startTime.
					elapsedTime = UnityEngine.Time.time - startTime;
					spawnTime -= elapsedTime;
					if (!(spawnTime >= 0) && numberOfBoats > 0)
					{
						spawnTime = 8000;
						// Resetting startTime restarts the accelerating countdown from this spawn.
						startTime = UnityEngine.Time.time;
						((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnBoat();
						numberOfBoats--;
					}
					if (((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
					{
						// Unlike the officer there is no waitTime delay: once doOnce is cleared,
						// the reload time and ammo limit the shots.
						if (!(UnityEngine.Time.time <= reloadTime + lastShot) && ammoCount > 0 && !doOnce)
						{
							SendMessage("Fire", player.transform);
							lastShot = UnityEngine.Time.time;
							ammoCount--;
						}
						else
						{
							doOnce = false;
						}
					}
					// This is tested on every anchored frame, but it also switches the state, so
					// the leaving route is set up only once.
					if (numberOfBoats == 0)
					{
						((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).UpKillAmount();
						seekState = MOVEOFF;
						waypoint = new UnityEngine.Transform[6];
						waypoint[0] = UnityEngine.GameObject.Find("shipleavewaypoint1").transform;
						// Slot 1 repeats slot 0, so after arriving at the first point the ship
						// advances again on the next frame.
						waypoint[1] = waypoint[0];
						waypoint[2] = UnityEngine.GameObject.Find("shipleavewaypoint11").transform;
						waypoint[3] = UnityEngine.GameObject.Find("shipleavewaypoint12").transform;
						waypoint[4] = UnityEngine.GameObject.Find("shipleavewaypoint13").transform;
						waypoint[5] = UnityEngine.GameObject.Find("shipleavewaypoint14").transform;
						currentWaypoint = 0;
					}
				}
				else
				{
					if (object.Equals(state, MOVEOFF))
					{
						if (currentWaypoint < waypoint.Length)
						{
							target.x = waypoint[currentWaypoint].position.x;
							target.z = waypoint[currentWaypoint].position.z;
							moveDirection.x = target.x - transform.position.x;
							moveDirection.z = target.z - transform.position.z;
							velocity = rigidbody.velocity;
							if (!(moveDirection.magnitude >= 1))
							{
								currentWaypoint++;
							}
							else if (!(distFromPlayer.magnitude >= 15))
							{
								// Coming within 15 units of the player while leaving switches to
								// FIRING, so the ship stops there and fires.
								seekState = FIRING;
							}
							else
							{
								velocity = moveDirection.normalized * speed;
							}
						}
						else if (loop)
						{
							// loop defaults to true, so the ship keeps circling the leaving route
							// and is destroyed only when loop is false.
							currentWaypoint = 0;
						}
						else
						{
							velocity = UnityEngine.Vector3.zero;
							// Destroy takes effect at the end of the frame, so JustScore and the
							// rest of this Update still run.
							UnityEngine.Object.Destroy(gameObject);
							((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).JustScore(1);
						}
					}
				}
			}
			else if (object.Equals(state, FIRING))
			{
				// The ship stops where it is and fires whenever CheckPlayer allows, the reload
				// time has passed and ammo remains.
				velocity = UnityEngine.Vector3.zero;
				if (((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer() && !(UnityEngine.Time.time <= reloadTime + lastShot) && ammoCount > 0)
				{
					SendMessage("Fire", player.transform);
					lastShot = UnityEngine.Time.time;
					ammoCount--;
				}
			}
		}
		else
		{
			if (currentWaypoint < waypoint.Length)
			{
				// Targets are exact waypoint positions, with no random offset.
				target.x = waypoint[currentWaypoint].position.x;
				target.z = waypoint[currentWaypoint].position.z;
				moveDirection.x = target.x - transform.position.x;
				moveDirection.z = target.z - transform.position.z;
				velocity = rigidbody.velocity;
				if (!(moveDirection.magnitude >= 1))
				{
					currentWaypoint++;
				}
				else if (!(distFromPlayer.magnitude >= 15))
				{
					// Within 15 units of the player the ship enters FIRING, stops there and
					// fires.
					seekState = FIRING;
				}
				else
				{
					velocity = moveDirection.normalized * speed;
				}
			}
			else if (loop)
			{
				currentWaypoint = 0;
			}
			else
			{
				velocity = UnityEngine.Vector3.zero;
				// This is reached only when loop is false, because otherwise the route restarts at
				// slot 0.
				seekState = ENDWAYPOINTREACHED;
			}
		}
		// Runs in every state and needs a Terrain in the scene.
		float height = terrain.SampleHeight(transform.position);
		UnityEngine.Vector3 newPos = transform.position;
		newPos.y = height;
		transform.position = newPos;
		rigidbody.velocity = velocity;
		UnityEngine.Vector3 targetDir = target - transform.position;
		targetDir.y = 0;
		UnityEngine.Quaternion newRotation = UnityEngine.Quaternion.LookRotation(targetDir);
		// The target direction is flattened to the ground plane. With smooth 1 at 60 fps, each
		// frame turns about 1/60 of the remaining angle.
		transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, newRotation, smooth * UnityEngine.Time.deltaTime);
	}

	public virtual void SetWaypoint(UnityEngine.GameObject[] points)
	{
		// points must hold at least five objects.
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
	}

	public virtual void Main()
	{
	}
}
