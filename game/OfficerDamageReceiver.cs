/*
 * Tracks an enemy's hit points. When damage takes them to zero or below, it starts the child
 * particle emitter and schedules a detonation after detonationDelay. The detonation is broadcast
 * to this object and its children. Here it destroys the object, adds killScore through SpawnPoint
 * and spawns a five-second points effect. When deadReplacement is set, it also spawns a body and
 * optional weapon, with velocities worked out from the point stored by SetExplosionPos. The
 * emitter is then detached so it is not destroyed with the object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class OfficerDamageReceiver : MonoBehaviour
{
    private float hitPoints = 100.0f;
    public float detonationDelay;
    public int killScore = 1;
    public Rigidbody deadReplacement;
    public GameObject pointsCombo;
    public GameObject weaponReplace;
    private Vector3 explosionPosition;
    private float explosionPower = 50;

    public void ApplyDamage(float damage)
    {
        // At or below zero further hits are ignored, so detonation is scheduled once, unless
        // SetHitPoints raises the value again.
        if (hitPoints <= 0.0)
            return;

        hitPoints -= damage;
        if (hitPoints <= 0.0)
        {
            ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
            if (emitter)
                emitter.emit = true;
            Invoke("DelayedDetonate", detonationDelay);
        }
    }

    public void SetExplosionPos(Vector3 explosionPos)
    {
        explosionPosition = explosionPos;
    }

    // This lets you set the hitpoints for each enemy (call from the BroadcastMessage)
    public void SetHitPoints(float points)
    {
        hitPoints = points;
    }

    /// <summary>
    /// Subclasses may override how the kill is scored; the default adds killScore to the
    /// SpawnPoint's score.
    /// </summary>
    protected virtual void Score()
    {
        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(killScore);
    }

    public void DelayedDetonate()
    {
        // BroadcastMessage calls Detonate on every component of this object and its children that
        // has one.
        BroadcastMessage("Detonate");
    }

    void Detonate()
    {
        //Destroy
        Destroy(gameObject);
        // Destroy takes effect at the end of the frame, so the rest of this method still runs with
        // a valid transform.
        Score();

        if (pointsCombo)
        {
            //Instanciate pointsCombo
            GameObject comboClone = (GameObject)Instantiate(pointsCombo, transform.position, Quaternion.identity);
            Destroy(comboClone, 5);
        }

        if (deadReplacement)
        {
            //Construct dead dude and set it up
            Rigidbody clone;
            GameObject weaponClone = null;
            clone = (Rigidbody)Instantiate(deadReplacement, transform.position, transform.rotation);
            if (weaponReplace)
                weaponClone = (GameObject)Instantiate(weaponReplace, transform.position, transform.rotation);

            // Set up the explosion position
            Vector3 blastPosition = explosionPosition;
            // blastPosition keeps the raw point for the distance below while explosionPosition is
            // overwritten axis by axis into a velocity. Each axis becomes explosionPower over the
            // coordinate, with values inside (-1,1) taking plus or minus explosionPower instead;
            // e.g. x 5 gives 10, x 0.3 gives 50, x -0.3 gives -50, and x 0 meets the first test
            // and gives 50.
            if (explosionPosition.x < 1 && explosionPosition.x >= 0)
                explosionPosition.x = explosionPower;
            else if (explosionPosition.x > -1 && explosionPosition.x <= 0)
                explosionPosition.x = -explosionPower;
            else
                explosionPosition.x = explosionPower / explosionPosition.x;

            // Upward speed grows as the hit gets nearer: 10 units gives 0.5 and y=100.
            float dist = (Vector3.Distance(transform.position, blastPosition) + 0.0001f) / 20;
            explosionPosition.y = explosionPower / dist;

            // z uses the same mapping: z 25 gives 2, z -0.5 gives -50.
            if (explosionPosition.z < 1 && explosionPosition.z >= 0)
                explosionPosition.z = explosionPower;
            else if (explosionPosition.z > -1 && explosionPosition.z <= 0)
                explosionPosition.z = -explosionPower;
            else
                explosionPosition.z = explosionPower / explosionPosition.z;

            // The weapon gets a fifth of the body's velocity; e.g. body (10,100,2) gives weapon
            // (2,20,0.4).
            if(weaponReplace)
                weaponClone.rigidbody.velocity = (explosionPosition * 0.2f);
            clone.rigidbody.velocity = explosionPosition;
        }

        //Stop emitter
        ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
        if (emitter)
        {
            emitter.emit = false;
            // Unparenting keeps the emitter from being destroyed along with this object.
            emitter.transform.parent = null;
        }
    }
}
