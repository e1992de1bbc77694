using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    /// <summary>
    /// Camera rig follower: each frame the rig closes on its target's x and y, keeping its own z.
    /// </summary>
    public class AutoCam : MonoBehaviour
    {
        [SerializeField] private Transform m_Target;
        [SerializeField] private float m_MoveSpeed = 3f;   // Share of the gap closed per second.
        public bool m_AutoTargetPlayer = true;


        private void LateUpdate()
        {
            // Without a target the rig looks for the player, unless told not to.
            if (m_Target == null && m_AutoTargetPlayer)
            {
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                if (player != null)
                {
                    SetTarget(player.transform);
                }
            }

            if (m_Target != null)
            {
                Vector3 goal = new Vector3(m_Target.position.x, m_Target.position.y, transform.position.z);
                transform.position = Vector3.Lerp(transform.position, goal, m_MoveSpeed * Time.deltaTime);
            }
        }


        public void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }
    }
}
