/*
 * Moves a pushed cannon slowly along six randomly offset waypoints with the push animation. At the
 * end of a non-looping route it stops and shells the player. Shots go through SendMessage("Fire",
 * player.transform) on the same GameObject, gated by the SpawnPoint player check, the reload time
 * and the ammo count. Terrain is looked up in Start, not Awake. Height snapping, velocity and
 * facing are applied only while a player exists.
 */
using UnityEngine;

[System.Serializable]
public class SeekerLoopingCannon : MonoBehaviour
{	
	int currentWaypoint;
	float lastShot = -10.0F;
	Vector3 target = Vector3.zero;
	Vector3 moveDirection = Vector3.zero;
	Vector3 distFromPlayer = Vector3.zero;
	Vector3 velocity;
	Transform[] waypoint = new Transform[6];
	GameObject player;
	
	public bool loop =true;
	/// <summary>
	/// The defaults are a slow 1.9 push speed and 10 seconds between shots; SetSpeed and SetROF
	/// override them.
	/// </summary>
	float speed = 1.9F;
	float reloadTime = 10.0F;
	public int ammoCount = 20;
	/// <summary>
	/// doOnce uses up the first frame on which the fire check runs, so the cannon never fires on
	/// its first frame in range.
	/// </summary>
	bool doOnce = true;
	int seekState;
	const int NEXTWAYPOINT = 0;
	const int FIRING = 1;
	const int PLAYERDIED = 2;
	const int OUTOFBULLETS = 3;
	const int ENDWAYPOINTREACHED = 4;
	
	Terrain terrain;
	
	public void SetSpeed (float spd)
	{
		speed = spd;
	}
	
	public void SetROF (float rof)
	{
		reloadTime = rof;
	}
	
	public void Awake ()
	{	
		waypoint[0] = transform;
		animation["cannonpush"].speed = 4;
		seekState = NEXTWAYPOINT;
		
	
	}
	
	public void Start ()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		target.x = waypoint[currentWaypoint].position.x + Random.Range(-5F,5F);
		target.z = waypoint[currentWaypoint].position.z + Random.Range(-5F,5F);
		
		terrain = (Terrain)Object.FindObjectOfType(typeof(Terrain));
		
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
			seekState = PLAYERDIED;
			animation.CrossFade("cannonidle");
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
					   // Cannon targets get a smaller random offset than boats, at most 2 units.
					   target.x = waypoint[currentWaypoint].position.x + Random.Range(-2F,2F); 
					   target.z = waypoint[currentWaypoint].position.z + Random.Range(-2F,2F); 
					   Random.seed = (int)Time.time;
					}
				}
				else
				{
					
					velocity = moveDirection.normalized * speed;
					animation.CrossFade("cannonpush");
					
				}	
			}
			else
			{
				if(loop)
				{
					currentWaypoint = 0;
				}
				else
				{
					velocity = Vector3.zero;
					seekState = ENDWAYPOINTREACHED;
				}
			}
			break;
			
		  case FIRING:
		  case PLAYERDIED:
		  case OUTOFBULLETS:
			break;
		  case ENDWAYPOINTREACHED:
				
			velocity = Vector3.zero;
			target.x = player.transform.position.x;
			target.z = player.transform.position.z;
			
			// Within 3 units the cannon keeps the velocity toward the player. Beyond 3 units it
			// stops, and it may fire.
			velocity = (player.transform.position - transform.position).normalized * speed;
			if(distFromPlayer.magnitude > 3)
			{
				if(GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
					if(Time.time > reloadTime + lastShot && ammoCount > 0 && doOnce == false)
				{
					SendMessage("Fire",player.transform);
					animation.CrossFade("cannonidle");
					lastShot = Time.time;
					ammoCount --;
				}
				else
					doOnce = false;
				velocity = Vector3.zero;
			}
			break;
		}
		
			// Without a player nothing is written this frame, so the rigidbody keeps its last
			// velocity.
			if(player)
			{
		    float height = terrain.SampleHeight(transform.position);
			var newPos = transform.position;
			newPos.y = height;
			transform.position = newPos;
			rigidbody.velocity = velocity;
			target.y = rigidbody.position.y;
			transform.LookAt(target);
			}
	}
	
	/// <summary>
	/// points must hold at least six objects; their transforms become the route, replacing the
	/// self-transform placed in slot 0 by Awake.
	/// </summary>
	public void SetWaypoint (GameObject[] points)
	{
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
	}
}
