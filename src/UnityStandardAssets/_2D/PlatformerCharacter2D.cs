using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 10f;      // The fastest the player can travel in the x axis.
        [SerializeField] private float m_JumpSpeed = 12f;     // Upward speed a jump gives.
        [SerializeField] private float m_CrouchSpeed = .36f;  // Share of the max speed while crouching.

        // Cleared while something else holds the player (narration, cannon, terminal).
        public bool allowPlayerControls = true;

        private Animator m_Anim;
        private Rigidbody2D m_Rigidbody2D;
        private bool m_Grounded;


        private void Awake()
        {
            m_Anim = GetComponent<Animator>();
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }


        public void Move(float move, bool crouch, bool jump)
        {
            // The body is on the ground while it moves neither up nor down.
            m_Grounded = Mathf.Abs(m_Rigidbody2D.velocity.y) < 0.01f;

            move = crouch ? move * m_CrouchSpeed : move;
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

            // The sign of the x scale is the facing, which carried objects follow.
            if ((move > 0 && transform.localScale.x < 0) || (move < 0 && transform.localScale.x > 0))
            {
                Vector3 theScale = transform.localScale;
                theScale.x *= -1;
                transform.localScale = theScale;
            }

            if (m_Grounded && jump)
            {
                m_Grounded = false;
                m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, m_JumpSpeed);
            }

            m_Anim.SetFloat("Speed", Mathf.Abs(move));
            m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);
            m_Anim.SetBool("Crouch", crouch);
            m_Anim.SetBool("Ground", m_Grounded);
        }
    }
}
