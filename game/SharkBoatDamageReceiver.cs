/*
 * Tracks hit points for a shark boat and, once they run out, blows it up after a delay.
 * ApplyDamage starts the smoke emitter and schedules DelayedDetonate. That broadcasts Detonate,
 * which removes the boat, adds score and money through SpawnPoint and shows a points effect. While
 * the boat still carries its men (until SharkBoat calls NoGuys on landing), Detonate also throws
 * one half body per man, using the blast position last set by SetExplosionPos.
 */
using System;

[Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class SharkBoatDamageReceiver : UnityEngine.MonoBehaviour
{
	private float hitPoints = 100f;

	public float detonationDelay;

	public int killScore = 1;

	public UnityEngine.Rigidbody deadReplacement;

	public UnityEngine.GameObject halfMan;

	public UnityEngine.GameObject pointsCombo;

	private UnityEngine.Vector3 explosionPosition = default(UnityEngine.Vector3);

	private float explosionPower = 50f;

	private bool isGuys = true;

	public virtual void SetHitPoints(float hp)
	{
		hitPoints = hp;
	}

	public virtual void ApplyDamage(float damage)
	{
		// Damage after hit points reach zero is ignored, so the detonation is scheduled only once.
		if (!(hitPoints > 0))
		{
			return;
		}
		hitPoints -= damage;
		if (!(hitPoints > 0))
		{
			UnityEngine.ParticleEmitter emitter = (UnityEngine.ParticleEmitter)GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));
			if (emitter)
			{
				emitter.emit = true;
			}
			// detonationDelay is in seconds, and zero detonates on the next Invoke check.
			Invoke("DelayedDetonate", detonationDelay);
		}
	}

	public virtual void SetExplosionPos(UnityEngine.Vector3 explosionPos)
	{
		explosionPosition = explosionPos;
	}

	public virtual void NoGuys()
	{
		isGuys = false;
	}

	public virtual int GetNumOfMen()
	{
		// Needs a SharkBoat on the same object.
		return ((SharkBoat)GetComponent(typeof(SharkBoat))).GetNumOfMen();
	}

	public virtual void DelayedDetonate()
	{
		// The broadcast reaches this component's own Detonate as well as any children that handle
		// it.
		BroadcastMessage("Detonate");
	}

	public virtual void Detonate()
	{
		// Destroy is deferred to the end of the frame, so the rest of this method still runs.
		UnityEngine.Object.Destroy(gameObject);
		((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore);
		((SpawnPoint)UnityEngine.GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).BoatMoney();
		UnityEngine.GameObject pointsComboClone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(pointsCombo, transform.position, UnityEngine.Quaternion.identity);
		UnityEngine.Object.Destroy(pointsComboClone, 5f);
		if (isGuys)
		{
			if (deadReplacement)
			{
				UnityEngine.Object.Instantiate(deadReplacement, transform.position, transform.rotation);
			}
			UnityEngine.GameObject halfManClone = null;
			UnityEngine.Vector3 blastPosition = explosionPosition;
			// One half body is thrown per man GetNumOfMen counts (a SharkBoat's, by default).
			for (int i = 0; i < GetNumOfMen(); i++)
			{
				halfManClone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(halfMan, transform.position, transform.rotation);
				explosionPosition = blastPosition;
				// A blast position x in [0, 1) gives 50, and one in (-1, 0) gives -50. Other
				// values give 50/x: for example x=10 gives 5 and x=-25 gives -2. So nearer-zero
				// coordinates throw harder.
				if (!(explosionPosition.x >= 1f) && !(explosionPosition.x < 0))
				{
					explosionPosition.x = explosionPower;
				}
				else if (!(explosionPosition.x <= -1f) && !(explosionPosition.x > 0))
				{
					explosionPosition.x = -explosionPower;
				}
				else
				{
					explosionPosition.x = explosionPower / explosionPosition.x;
				}
				float distance = (UnityEngine.Vector3.Distance(transform.position, blastPosition) + 0.0001f) / 20;
				// This works out to 1000/(distance+0.0001). A blast 10 units away gives an upward
				// speed of about 100, and the tiny addition avoids dividing by zero.
				explosionPosition.y = explosionPower / distance;
				if (!(explosionPosition.z >= 1f) && !(explosionPosition.z < 0))
				{
					explosionPosition.z = explosionPower;
				}
				else if (!(explosionPosition.z <= -1f) && !(explosionPosition.z > 0))
				{
					explosionPosition.z = -explosionPower;
				}
				else
				{
					explosionPosition.z = explosionPower / explosionPosition.z;
				}
				// Each man's velocity is worked out afresh from the blast point.
				halfManClone.rigidbody.velocity = explosionPosition;
			}
		}
		UnityEngine.ParticleEmitter emitter = (UnityEngine.ParticleEmitter)GetComponentInChildren(typeof(UnityEngine.ParticleEmitter));
		if (emitter)
		{
			emitter.emit = false;
			// The emitter is detached so that the deferred Destroy of the boat does not remove it.
			emitter.transform.parent = null;
		}
	}

	public virtual void Main()
	{
	}
}
