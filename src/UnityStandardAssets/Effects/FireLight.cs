/*
 * Flickers a light and jiggles its position with Perlin noise while it burns, until Extinguish
 * switches it off for good.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;
        // Use this for initialization
        void Start ()
        {
            // A random offset into the noise field, so separate fires flicker out of step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }


        // Update is called once per frame
        void Update () {
            if (m_Burning) {
                // Intensity is twice a noise value near 0..1. The position noise runs at double
                // speed and is centred by subtracting 0.5, so the light wanders around one unit
                // above its parent.
                m_Light.intensity = 2*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);
                float offsetX = (Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1 + Time.time*2) - 0.5f)*1;
                float offsetY = (Mathf.PerlinNoise(m_Rnd + 2 + Time.time*2, m_Rnd + 3 + Time.time*2) - 0.5f)*1;
                float offsetZ = (Mathf.PerlinNoise(m_Rnd + 4 + Time.time*2, m_Rnd + 5 + Time.time*2) - 0.5f)*1;
                transform.localPosition = Vector3.up + new Vector3(offsetX, offsetY, offsetZ);
            }
        }

        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
