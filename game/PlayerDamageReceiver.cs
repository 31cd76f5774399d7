/*
 * Applies damage to the player's shared health in Global, scaled by the defence value, and flags a
 * hit on the camera's InGameGUI. Once health reaches zero it schedules detonation after
 * detonationDelay. Detonation destroys the player. When cannonReplacement is set, it spawns two
 * wreck pieces one unit either side on x plus the cannon, and flings the pieces with random
 * velocities added to the player's own. It then reports the death to SpawnPoint.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]


  
public class PlayerDamageReceiver : MonoBehaviour
{
	public float detonationDelay;
	public Rigidbody deadReplacement;
	public Rigidbody deadReplacementTwo;
	public GameObject cannonReplacement;
	GameObject playerCamera;
			
	void Awake()
	{
	}
	
	void Start()
	{
		playerCamera = GameObject.Find("Camera");
	}

    public void ApplyDamage(float damage)
    { 
    	// Defence multiplies damage, so lower values protect more; e.g. 20 damage at defence 0.5
    	// costs 10 health.
    	damage = damage * Global.player_defence_current;
        // After death further hits return here, so they neither schedule another detonation nor
        // flag the GUI.
        if (Global.player_total_health_current <= 0.0)
            return;
        Global.player_total_health_current -= damage;
        if (Global.player_total_health_current <= 0.0)
            Invoke("DelayedDetonate", detonationDelay);
        // Needs an object named Camera with an InGameGUI component, found in Start.
        InGameGUI gui = (InGameGUI)playerCamera.GetComponent(typeof(InGameGUI));
    	gui.SetHit();
    }

    public void DelayedDetonate()
    {
        Detonate();
    }

    public void Detonate()
    {
        // Destroy is deferred to the end of the frame, so the transform and rigidbody below are
        // still usable.
        Destroy(gameObject);
        if (cannonReplacement)
        {
			// This is the player's own transform, so the moves below shift the player itself by
			// -1, then +2, then -1, ending where it began while the pieces spawn at x-1 and x+1.
			Transform transform = gameObject.transform;
			float posX = transform.position.x;
			
			posX = posX -1;
			Vector3 firstPiecePos = transform.position;
			firstPiecePos.x = posX;
			transform.position = firstPiecePos;
			
			//Construct dead dude and set it up
			Rigidbody clone;
			Rigidbody cloneTwo;
			clone = (Rigidbody)Instantiate(deadReplacement, transform.position, transform.rotation);
		
			posX = transform.position.x + 2;
			Vector3 secondPiecePos = transform.position;
			secondPiecePos.x = posX;
			transform.position = secondPiecePos;
			
			cloneTwo = (Rigidbody)Instantiate(deadReplacementTwo, transform.position, transform.rotation);
			
			posX = transform.position.x -1;
			Vector3 cannonPos = transform.position;
			cannonPos.x = posX;
			transform.position = cannonPos;
			
			Instantiate(cannonReplacement, gameObject.transform.position, transform.rotation);
		
			Vector3 velocity = new Vector3();
			
			velocity.x = -Random.Range(0,20.5f);
			velocity.y = Random.Range(0,20.5f);
			velocity.z = -Random.Range(0,20.5f);
			
			// The second piece's three draws follow this fixed seed, so they come out the same
			// each time; the seed also applies to every later draw from UnityEngine.Random.
			Random.seed = 34224552;
		
			clone.rigidbody.velocity = rigidbody.velocity + velocity;
			// Angular velocity reuses the same random vector as the linear push.
			clone.angularVelocity = rigidbody.angularVelocity + velocity;
		
			velocity.x = Random.Range(0,20.5f);
			velocity.y = Random.Range(0,20.5f);
			velocity.z = -Random.Range(0,20.5f);
		
			cloneTwo.rigidbody.velocity = rigidbody.velocity + velocity;
			cloneTwo.angularVelocity = rigidbody.angularVelocity + velocity;
        }
        // Runs whether or not replacement pieces were spawned.
        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().PlayerDead();
    }
}
