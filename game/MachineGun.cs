using UnityEngine;

/// <summary>
/// Musket of an officer or soldier: each "Fire" from its seeker hurts the player by its damage,
/// at most once per reload time (SetROF).
/// </summary>
public class MachineGun : MonoBehaviour
{
	float damage;
	float reloadTime = 1.0F;
	float lastShot = -10.0F;

	public void IncreaseDamage (float dmg)
	{
		damage += dmg;
	}

	public void SetROF (float rof)
	{
		reloadTime = rof;
	}

	public void Fire ()
	{
		if(Time.time > reloadTime + lastShot)
		{
			GameObject player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
			((PlayerDamageReceiver)player.GetComponent(typeof(PlayerDamageReceiver))).ApplyDamage(damage);
			lastShot = Time.time;
		}
	}
}
