using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // Size of the effect; ExplosionPhysicsForce scales its radius and force by it.
        public float multiplier = 1;
    }
}
