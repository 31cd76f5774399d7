using UnityEngine;
 
[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class ShipDamageReceiver : MonoBehaviour {
	public float detonationDelay; //how long should it wait before detonating upon being killed?
	private float hitPoints = 1000; //how much damage can this object take before being killed?
	public int killScore = 1; //how many points are added to the player's score once this enemy is killed?
	public Transform explosion; //what explosion effect should it use?
	public Rigidbody deadReplacement; //what should it use to replace itself when being killed?
    public GameObject pointsCombo;
	private Vector3 explosionPosition;
	private float explosionPower = 50;
	
	
	public virtual void SetHitPoints(float hp) {
		hitPoints = hp;
	}

	public virtual void ApplyDamage (float damage) {
	    Debug.Log("hit: "+damage+"  "+hitPoints);
		// Damage after death is ignored, so detonation is scheduled only once however many hits
		// arrive.
		if (hitPoints <= 0) return;
		
		hitPoints -= damage;
		
		if (hitPoints <= 0) { //if dead
            ParticleEmitter emitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter; 
			if (emitter) emitter.emit = true; //enable the secondary particle emitter
		
			// Invoke with the delay lets the dying effects play before children are told to
			// detonate.
			Invoke("DelayedDetonate", detonationDelay); //kick off the detonation
		}
	}
	
		public virtual void SetExplosionPos(Vector3 explosionPos) {
		explosionPosition = explosionPos;
	}
	
	public virtual void DelayedDetonate () {
		// Children with their own Detonate handlers are notified too; this component's Detonate
		// runs through the same broadcast.
		BroadcastMessage("Detonate"); //alert any child objects of the impending destruction
	}
	
	public virtual void Detonate () { //destroy this object and replace it with the assigned explosion effect
		// Destroy takes effect at the end of the frame, so the code below can still read this
		// transform.
		Destroy(gameObject); //destroy self
		
		// A ship that has turned to leave (SeekerLoopingShip's MOVEOFF, 8) was already counted toward its
		// wave (it calls UpKillAmount), so sinking it only scores.
		SeekerLoopingShip ship = GetComponent(typeof(SeekerLoopingShip)) as SeekerLoopingShip;
		if (ship && object.Equals(ship.GetState(), 8))
			((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).JustScore(killScore);
		else
			((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore); //set the final score to whatever is specificed in the game controller
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).ShipMoney(); //give him the money bozo
		GameObject newCombo;
		// The combo popup is instantiated unconditionally, so pointsCombo must be assigned; it
		// removes itself after 5 seconds.
		newCombo = (GameObject)Instantiate(pointsCombo, transform.position, Quaternion.identity);
		Destroy(newCombo, 5);

		if (deadReplacement)
			Instantiate(deadReplacement, transform.position, transform.rotation); //swap this game object with its destroyed counterpart, if it is assigned.
			
		ParticleEmitter emitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter; 
		if (emitter) {
			emitter.emit = false; //disable the second emitter
			// Unparenting keeps the emitter alive after this object is destroyed so its remaining
			// particles finish.
			emitter.transform.parent = null; //divorce the emitter so it will keep emitting even when this object has been destroyed.
		}
	}
}
