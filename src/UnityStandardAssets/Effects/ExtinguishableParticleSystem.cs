/*
 * Turns off emission on every particle system under this object, so no new particles spawn while
 * the live ones finish.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        private ParticleSystem[] m_Systems;
        public float multiplier = 1;

        private void Start()
        {
            // Extinguish relies on this array having been filled here first.
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        public void Extinguish()
        {
            foreach (ParticleSystem system in m_Systems)
            {
                ParticleSystem.EmissionModule em = system.emission;
                em.enabled = false;
            }
        }
    }
}
