using UnityEngine;

/// <summary>
/// The player's shot (and the mortar shell): where it lands it blasts everything within the bought
/// radius with the damage it was given.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CannonBall : MonoBehaviour
{
	float damage;

	public void SetDamage (float dmg)
	{
		damage = dmg;
	}

	public void OnCollisionEnter ()
	{
		Vector3 point = transform.position;
		SpawnPoint spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
		// Set before any kill is scored, so combo and coin pop-ups appear where the ball landed.
		spawnPoint.SetLastImpactPoint(point);
		foreach(Collider hit in Physics.OverlapSphere(point, Global.player_explosion_radius_current))
		{
			// The player's own cannon is not hurt by its shots.
			if(hit.transform.root.gameObject == spawnPoint.GetPlayerObject())
				continue;
			// Objects without a receiver ignore the messages.
			hit.SendMessage("SetExplosionPos", point);
			hit.SendMessage("ApplyDamage", damage);
		}
		Destroy(gameObject);
	}
}
