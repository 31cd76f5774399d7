/*
 * Takes damage until hit points reach zero, then starts a child particle emitter and, after a
 * delay, broadcasts Detonate. Detonate removes this object and spawns an optional sound and dead
 * replacement. It then launches each replacement rigidbody with a velocity derived from the stored
 * blast point, plus a random spin. Any child emitter is then stopped and detached.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class StaticMeshDamageReceiver : MonoBehaviour
{
public float hitPoints = 100f;
public float detonationDelay;
public GameObject deadReplacement;
public Rigidbody[] replacement;
public GameObject sound;
private Vector3 explosionPosition;
private float explosionPower = 20f;

 public virtual void  ApplyDamage ( float damage   )
{
// Once hit points are at or below zero, further damage is ignored, so the delayed detonation is
// scheduled only once.
if ( !( hitPoints > 0 ) )
{
return;
}
hitPoints -= damage;
if ( !( hitPoints > 0 ) )
{
var emitter = (( this.GetComponentInChildren(typeof(ParticleEmitter)) ) as ParticleEmitter);
if ( emitter )
{
emitter.emit = true;
}
Invoke ("DelayedDetonate", detonationDelay);
}
}

 public virtual void  DelayedDetonate ()
{
// Sends Detonate to every script on this object and its children, so this class's own Detonate
// runs alongside theirs.
BroadcastMessage ("Detonate") ;
}

 public virtual void  SetExplosionPos ( Vector3 explosionPos   )
{
// Detonate reads this point; until it is set it stays the zero vector.
explosionPosition = explosionPos;
}

 public virtual void  Detonate ()
{
// Destroy is deferred to the end of the frame, so this transform and rigidbody can still be read
// below.
UnityEngine.Object.Destroy(this.gameObject);
var soundClone = sound ? (( UnityEngine.Object.Instantiate(sound, this.transform.position, this.transform.rotation) ) as GameObject) : null;
// Each piece's velocity is worked out from the blast point itself, not from the piece before.
var blastPosition = explosionPosition;
if ( deadReplacement )
{
UnityEngine.Object.Instantiate(deadReplacement, this.transform.position, this.transform.rotation);
}
for ( var i = 0; i < replacement.Length; i++ )
{
var piece = (( UnityEngine.Object.Instantiate(replacement[i], this.transform.position, this.transform.rotation) ) as Rigidbody);
explosionPosition = blastPosition;
var spin = new Vector3 ();
// spin.x is drawn before this iteration reseeds, so it comes from the generator state left by the
// previous piece; each reseed shapes only the draw after it.
spin.x = UnityEngine.Random.Range(-20,20.5f);
UnityEngine.Random.seed = (int)(Time.time * i);
spin.y = UnityEngine.Random.Range(10,20.5f);
UnityEngine.Random.seed = (int)(Time.time * i + 234132);
spin.z = UnityEngine.Random.Range(-20,20.5f);
UnityEngine.Random.seed = (int)(Time.time * i + 4563);
// X velocity: a blast x in [0,1) gives 20, a blast x in (-1,0) gives -20, and anything else gives
// 20/x; for example, x=4 gives 5 and x=-10 gives -2.
if ( explosionPosition.x < 1.0f && explosionPosition.x >= 0 )
{
explosionPosition.x = explosionPower;
}
else
{
if ( explosionPosition.x > -1.0f && explosionPosition.x <= 0 )
{
explosionPosition.x = -explosionPower;
}
else
{
explosionPosition.x = explosionPower / explosionPosition.x;
}
}
// Y velocity is 400/(distance+0.0001), so a blast 10 units away gives about 40, and a blast at
// this position gives a very large value.
explosionPosition.y = explosionPower / ( ( Vector3.Distance(this.transform.position, blastPosition) + 0.0001f ) / 20 );
// Z follows the same rule as x.
if ( explosionPosition.z < 1.0f && explosionPosition.z >= 0 )
{
explosionPosition.z = explosionPower;
}
else
{
if ( explosionPosition.z > -1.0f && explosionPosition.z <= 0 )
{
explosionPosition.z = -explosionPower;
}
else
{
explosionPosition.z = explosionPower / explosionPosition.z;
}
}
piece.rigidbody.velocity = explosionPosition;
// Pieces keep this object's spin plus the random offset.
piece.rigidbody.angularVelocity = this.rigidbody.angularVelocity + spin;
}
// Detaching lets the emitter outlive the destroy of this object instead of vanishing with it.
var emitter = (( this.GetComponentInChildren(typeof(ParticleEmitter)) ) as ParticleEmitter);
if ( emitter )
{
emitter.emit = false;
emitter.transform.parent = null;
}
}
}
