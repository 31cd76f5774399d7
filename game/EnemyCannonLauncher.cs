using UnityEngine;

/// <summary>
/// Enemy cannon's gun: each "Fire" from its seeker hurts the target by the damage set at spawn.
/// </summary>
public class EnemyCannonLauncher : MonoBehaviour
{
	float damage;

	public void SetDamage (float dmg)
	{
		damage = dmg;
	}

	public void Fire (Transform target)
	{
		target.SendMessage("ApplyDamage", damage);
	}
}
