/*
 * Steers a landing boat to the nearest landing point, unloads four soldiers through SpawnPoint,
 * then removes itself after a countdown. Start picks the landing point, and Update walks through
 * three states: NEXTWAYPOINT, ENDWAYPOINTREACHED and DESTROYBOAT. On landing it calls NoGuys on
 * its SharkBoatDamageReceiver, so a later explosion no longer throws bodies. Each frame it holds
 * the boat at height 0, applies velocity and faces the target.
 */
using System;

[Serializable]
public class SharkBoat : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform[] waypoint = new UnityEngine.Transform[6];

	private float speed = 3;

	public bool loop = true;

	private UnityEngine.Vector3 target = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;

	private UnityEngine.Vector3 velocity = default(UnityEngine.Vector3);

	public float reloadTime = 0.5f;

	public int ammoCount = 20;

	private UnityEngine.Transform[] guyWayPoints = new UnityEngine.Transform[6];

	/// <summary>
	/// The damage receiver reads this to decide how many half bodies to throw. Landing always
	/// spawns four soldiers, whatever its value.
	/// </summary>
	public int numberOfMen = 4;

	public UnityEngine.GameObject manOne;

	public UnityEngine.GameObject manTwo;

	public UnityEngine.GameObject manThree;

	public UnityEngine.GameObject manFour;

	public UnityEngine.Rigidbody deadReplacement;

	private float startTime;

	/// <summary>
	/// Not counted in seconds: see the DESTROYBOAT branch.
	/// </summary>
	private float destroyCountdown;

	private float elapsedTime;

	private UnityEngine.GameObject player;

	private int currentWaypoint = 0;

	private float lastShot = -10f;

	private object seekState;

	private int NEXTWAYPOINT = 0;

	private int FIRING = 1;

	private int RUNNING = 2;

	private int PLAYERDIED = 3;

	private int OUTOFBULLETS = 4;

	private int RUNAWAY = 5;

	private int RUNATPLAYER = 6;

	private int ENDWAYPOINTREACHED = 7;

	private int DESTROYBOAT = 8;

	public UnityEngine.Transform[] landingPoints;

	private UnityEngine.Transform targetLanding;

	public UnityEngine.Transform spawnPos;

	public virtual void SetSpeed(float spd)
	{
		speed = spd;
	}

	public virtual void Awake()
	{
		destroyCountdown = 3000f;
		startTime = UnityEngine.Time.time;
		elapsedTime = startTime;
		seekState = NEXTWAYPOINT;
	}

	public virtual void Start()
	{
		player = ((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
		// Turns off collisions between these two layers for every object on them, not just this
		// boat.
		UnityEngine.Physics.IgnoreLayerCollision(UnityEngine.LayerMask.NameToLayer("sharkBoatLayer"), UnityEngine.LayerMask.NameToLayer("sharkShipLayer"), true);
		// Only points closer than 1000 units can be chosen, so Start needs at least one such
		// point. Otherwise targetLanding is still null when read below.
		float shortestDistance = 1000;
		int i = 0;
		int pointCount = landingPoints.Length;
		while (i < pointCount)
		{
			float testDistance = UnityEngine.Vector3.Distance(transform.position, landingPoints[i].position);
			// The comparison is strict, so of two points at equal distance the earlier one is
			// kept.
			if (!(testDistance >= shortestDistance))
			{
				shortestDistance = testDistance;
				targetLanding = landingPoints[i];
			}
			i++;
		}
		target.x = targetLanding.position.x;
		target.z = targetLanding.position.z;
	}

	public virtual int GetNumOfMen()
	{
		return numberOfMen;
	}

	public virtual void Update()
	{
		object state = seekState;
		if (object.Equals(state, NEXTWAYPOINT))
		{
			moveDirection.x = target.x - transform.position.x;
			moveDirection.z = target.z - transform.position.z;
			velocity = rigidbody.velocity;
			// Within 1 unit on the ground plane the boat stops and lands.
			if (!(moveDirection.magnitude >= 1))
			{
				velocity = UnityEngine.Vector3.zero;
				seekState = ENDWAYPOINTREACHED;
			}
			else
			{
				velocity = moveDirection.normalized * speed;
			}
		}
		else
		{
			// This branch runs for exactly one frame, because it ends by switching to DESTROYBOAT.
			if (object.Equals(state, ENDWAYPOINTREACHED))
			{
				((SharkBoatDamageReceiver)GetComponent(typeof(SharkBoatDamageReceiver))).NoGuys();
				// Each soldier is offset from the one before on x and z, so the spread drifts by
				// up to 6 per step.
				UnityEngine.Vector3 guyPos = target;
				guyPos.x = guyPos.x + UnityEngine.Random.Range(-6f, 6f);
				guyPos.z = guyPos.z + UnityEngine.Random.Range(-6f, 6f);
				((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoatGuy(guyPos);
				guyPos.x = guyPos.x + UnityEngine.Random.Range(-6f, 6f);
				guyPos.z = guyPos.z + UnityEngine.Random.Range(-6f, 6f);
				((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoatGuy(guyPos);
				guyPos.x = guyPos.x + UnityEngine.Random.Range(-6f, 6f);
				guyPos.z = guyPos.z + UnityEngine.Random.Range(-6f, 6f);
				((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoatGuy(guyPos);
				guyPos.x = guyPos.x + UnityEngine.Random.Range(-6f, 6f);
				guyPos.z = guyPos.z + UnityEngine.Random.Range(-6f, 6f);
				((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoatGuy(guyPos);
				// The four riders on the boat model are removed, since spawned soldiers now stand
				// in for them.
				UnityEngine.Object.Destroy(manOne);
				UnityEngine.Object.Destroy(manTwo);
				UnityEngine.Object.Destroy(manThree);
				UnityEngine.Object.Destroy(manFour);
				destroyCountdown = 3000;
				seekState = DESTROYBOAT;
			}
			else
			{
				if (object.Equals(state, DESTROYBOAT))
				{
					// startTime comes from Awake and is never reset, so each frame subtracts the
					// boat's whole age. For a boat landing 20 seconds after Awake, 3000 runs out
					// after about 150 frames, roughly 2.5 seconds at 60 fps.
					elapsedTime = UnityEngine.Time.time - startTime;
					destroyCountdown -= elapsedTime;
					if (!(destroyCountdown >= 0))
					{
						((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(1);
						if (deadReplacement)
						{
							// The wreck is spawned only if deadReplacement is assigned.
							UnityEngine.Object.Instantiate(deadReplacement, transform.position, transform.rotation);
						}
						UnityEngine.Object.Destroy(gameObject);
					}
				}
			}
		}
		int heightOffWater = 0;
		UnityEngine.Vector3 newPosition = transform.position;
		// The boat is held at height 0, on the water line, instead of following terrain.
		newPosition.y = heightOffWater;
		transform.position = newPosition;
		rigidbody.velocity = velocity;
		// Matching the target's height keeps LookAt turning about the vertical axis only.
		target.y = rigidbody.position.y;
		transform.LookAt(target);
	}

	public virtual void SetWaypoint(UnityEngine.GameObject[] points, UnityEngine.GameObject[] guypoints)
	{
		// Both arrays must hold at least six objects.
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

	public virtual void Main()
	{
	}
}
