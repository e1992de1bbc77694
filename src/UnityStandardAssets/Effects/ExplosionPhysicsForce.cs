/*
 * Applies one impulse explosion force to each rigidbody within range, one frame after spawning.
 * The force is scaled by the ParticleSystemMultiplier on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4.0f;

        IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier> ().multiplier;
            // Example: multiplier 0.5 gives radius 5, force 2 and an upwards modifier of 0.5.
            float r = 10 * multiplier;
            Collider[] cols = Physics.OverlapSphere(transform.position, r);
            List<Rigidbody> rigidbodies = new List<Rigidbody>();
            foreach (Collider col in cols)
            {
                // Several colliders can share one rigidbody, so the list keeps each body once and
                // it is pushed only once.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody); 
                }
            }
            foreach (Rigidbody rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1.0f * multiplier, ForceMode.Impulse);
            }
        }
    }
}
