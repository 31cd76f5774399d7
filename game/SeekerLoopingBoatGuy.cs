/*
 * Moves a landed soldier along six waypoints, with random offsets, at the given speed while
 * playing the armed walk animation. At the end of the route, or within 15 units of the player, it
 * switches to FIRING. It then faces the player and shoots through a SendMessage("Fire") call on
 * its own GameObject, limited by a reload delay and an ammo count. If the player object is gone,
 * the soldier switches to PLAYERDIED and stands idle. Each frame sets the soldier to the terrain
 * height and turns it toward its target.
 */
using UnityEngine;

[System.Serializable]
public class SeekerLoopingBoatGuy : MonoBehaviour
{	
	Transform[] waypoint = new Transform[6];
	
	float speed = 20;
	
	public bool loop =true;
	
	Vector3 target = Vector3.zero;
	
	Vector3 moveDirection = Vector3.zero;
	
	Vector3 distFromPlayer = Vector3.zero;
	
	Vector3 velocity;
	
	public float reloadTime = 0.5F;
	
	public int ammoCount = 20;

	float lastShot = -10.0F;
	
	GameObject player;
	int currentWaypoint;
	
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
			
		waypoint[0] = transform;
		// Playing the walk animation at 4x matches the stride to the movement speed.
		animation["walk-armed"].speed = 4;
		seekState = NEXTWAYPOINT;
		
		terrain = (Terrain)Object.FindObjectOfType(typeof(Terrain));
	}
	
	public void Start ()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		
		target.x = waypoint[currentWaypoint].position.x ;
		target.z = waypoint[currentWaypoint].position.z;
		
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
			distFromPlayer.x = 50;
			distFromPlayer.z = 50;
			// The state is set before the switch, so FIRING, which reads player.transform, is
			// never reached while the player is missing.
			seekState = PLAYERDIED;
			animation.CrossFade("stand");
		}
		switch(seekState)
		{
		case NEXTWAYPOINT:
			if(currentWaypoint < waypoint.Length)
			{
				moveDirection.x = target.x - transform.position.x;
		        moveDirection.z = target.z - transform.position.z;
				
		        velocity = rigidbody.velocity;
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
						seekState = FIRING;	
					}
					else 
					{
						
						velocity = moveDirection.normalized * speed;
						animation.CrossFade("walk-armed");
					}
				}
			}
			else
			{
				// Unlike the boat, the soldier never loops: after the last waypoint it always
				// turns to fire.
				velocity = Vector3.zero;
				seekState = FIRING;
			}
			break;
		case FIRING:
			velocity = Vector3.zero;
			target.x = player.transform.position.x;
			target.z = player.transform.position.z;
			
			// Within 3 units the soldier keeps the velocity toward the player and does not shoot.
			// Beyond 3 units it stands still and fires whenever the SpawnPoint check, the reload
			// delay and the ammo count allow.
			velocity = (player.transform.position - transform.position).normalized * speed;
			if(distFromPlayer.magnitude > 3)
			{
				if(GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer() && Time.time > reloadTime + lastShot && ammoCount > 0)
				{
					SendMessage("Fire");
					animation.CrossFade("stand-fire");
					lastShot = Time.time;
					ammoCount --;
				}
				velocity = Vector3.zero;
			}
			break;
		case RUNNING:
		case PLAYERDIED:
		case OUTOFBULLETS:
		case RUNAWAY:
		case RUNATPLAYER:
		case ENDWAYPOINTREACHED:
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
	/// points must hold at least six transforms; the SpawnPoint passes the boat's guy waypoints
	/// here.
	/// </summary>
	public void SetWaypoint (Transform[] points)
	{
		waypoint[0] = points[0];
		waypoint[1] = points[1];
		waypoint[2] = points[2];
		waypoint[3] = points[3];
		waypoint[4] = points[4];
		waypoint[5] = points[5];
	}
}  
