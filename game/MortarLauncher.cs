using UnityEngine;

/// <summary>
/// The artillery behind the mortar button: each "PreFire" launches one shell along this object's
/// forward direction, which explodes where it lands like a cannonball.
/// </summary>
public class MortarLauncher : MonoBehaviour
{
	public Rigidbody shell;
	public float speed = 20.0F;
	public float damage = 1000.0F;

	public void PreFire ()
	{
		Rigidbody clone = (Rigidbody)Instantiate(shell, transform.position, transform.rotation);
		((CannonBall)clone.GetComponent(typeof(CannonBall))).SetDamage(damage);
		clone.velocity = transform.forward * speed;
	}
}
