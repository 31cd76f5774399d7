/*
 * Fires the player's cannonball: PlayerFire spawns a projectile rigidbody at the gun, hands it the
 * current explosion damage, launches it forward with an upward component taken from the barrel
 * tilt, and plays a muzzle effect and sound. Start must run first because it finds the player, the
 * camera, the team-specific barrel and the gun. Ammo and the rate-of-fire delay are read from and
 * written to the shared Global counters, and an empty magazine makes the SpawnPoint surrender.
 */
using UnityEngine;

[System.Serializable]
public class PlayerGun : MonoBehaviour
{
	public Rigidbody projectile;
	public float initialSpeed= 20.0F;
	public int trajectory = 4;
	float reloadTime = 1.0F;
	float lastShot = -10.0F;
	GameObject gun;
	Transform barrel;
	Transform playerCamera;
	bool infiniteAmmo;
	public int angleTweak = 100;
	public GameObject fireEffect;
	GameObject player;
	public AudioClip cannonFire;
	public AudioSource audioSrc;
	float damage;

	public void Start ()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		playerCamera = GameObject.Find("Camera").transform;
		// The saved team choice picks which barrel transform sets the launch angle and the effect
		// rotation; the gun object is the same for both teams.
		if(PlayerPrefs.GetString("team") == "confederate")
		{
			barrel = GameObject.Find("confederate_barrel").transform;
			gun = GameObject.Find("gun");
		}
		else
		{
			barrel = GameObject.Find("union_barrel").transform;
			gun = GameObject.Find("gun");
		}
	
	}
		
	
	/// <summary>
	/// 1 switches infinite ammo on and 0 switches it off; any other value leaves the mode
	/// unchanged.
	/// </summary>
	public void SetMode (int mode)
	{
		if(mode == 1)
			infiniteAmmo = true;
		else if(mode == 0)
			infiniteAmmo = false;
	}
	
	public void SetDamage (float dmg)
	{
		damage = dmg;
	}
	
	public void ROF (float rof)
	{
		reloadTime = rof;
	}
	
	public void PlayerFire ()
	{
		SetDamage(Global.player_explosion_damage_current);
		int upwardSpeed = 0;
		if(infiniteAmmo == false)
		{
			// The shot is allowed only once the global rate-of-fire delay has passed since
			// lastShot; lastShot starts at -10, so the first shot is allowed at once.
			if(Time.time > Global.player_ROF_current + lastShot && Global.player_ammo_amount > 0)
			{
				Global.ballsFired++;
				Rigidbody ballClone;
				
				ballClone = (Rigidbody)Instantiate(projectile,gun.transform.position, transform.rotation);
                var cball = ballClone.GetComponent("CannonBall") as CannonBall;
				cball.SetDamage(damage);
				var fireEffectClone = Instantiate(fireEffect,gun.transform.position,barrel.rotation);
				Destroy(fireEffectClone , 3.0F);
				// The barrel's local rotation quaternion x component sets the upward speed,
				// truncated to an int; for example, x = -0.1 with angleTweak 100 gives 10, so the
				// local launch velocity is (0, 10, 20) before it is turned into world space.
				upwardSpeed = (int)(-barrel.localRotation.x * angleTweak);
				ballClone.velocity = transform.TransformDirection(new Vector3(0, upwardSpeed, initialSpeed));
				audioSrc.PlayOneShot(cannonFire);
				// Ignoring collisions with the root collider stops the new ball from hitting the
				// player's own vehicle as it spawns.
				Physics.IgnoreCollision(ballClone.collider, transform.root.collider);
				lastShot = Time.time;
				Global.player_ammo_amount --;
			}
			// This check also runs on calls that fire nothing, so Surrender is requested on every
			// call while the ammo count is zero or below.
			if(Global.player_ammo_amount <= 0)
				GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().Surrender();
		}
		else if(infiniteAmmo == true)
		{
			Debug.Log("using inf ammo");
			if(Time.time > Global.player_ROF_current + lastShot)
			{
				{
				Rigidbody ballClone;
				ballClone = (Rigidbody)Instantiate(projectile, gun.transform.position, transform.rotation);
                var cball = ballClone.GetComponent("CannonBall") as CannonBall;
				cball.SetDamage(damage);
				var fireEffectClone = Instantiate(fireEffect, gun.transform.position, barrel.rotation);
				Destroy(fireEffectClone , 3.0F);
				upwardSpeed = (int)(-barrel.localRotation.x * angleTweak);
				ballClone.velocity = transform.TransformDirection(new Vector3(0, upwardSpeed, initialSpeed));
				audioSrc.PlayOneShot(cannonFire);
				Physics.IgnoreCollision(ballClone.collider, transform.root.collider);
				lastShot = Time.time;
				Global.player_ammo_amount --;
				}
			}	
		}
	}
}    
