/*
 * Feeds player input to the PlatformerCharacter2D on the same object, but only while its
 * allowPlayerControls flag is set, so other scripts can freeze the character by clearing it. Jump
 * is latched in Update, and FixedUpdate reads crouch and the horizontal axis and passes all three
 * to Move.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;


        private void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }


        private void Update()
        {
            if (!m_Jump && m_Character.allowPlayerControls)
            {
                // Read the jump input in Update so button presses aren't missed.
                m_Jump = CnControls.CnInputManager.GetButtonDown("Jump");
            }
        }


        private void FixedUpdate()
        {
            if (m_Character.allowPlayerControls)
            {
                // Read the inputs.
                bool crouch = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.C) || Input.GetKey(KeyCode.RightControl);
                // Holding the vertical axis down counts as crouching, as well as the keyboard
                // keys.
                if (CnControls.CnInputManager.GetAxis("Vertical") < 0)
                {
                    crouch = true;
                }

                float h = CnControls.CnInputManager.GetAxis("Horizontal");
                // Pass all parameters to the character control script.
                m_Character.Move(h, crouch, m_Jump);
                // Clearing the latch after Move means one press is sent in only one physics step.
                m_Jump = false;
            }
        }
    }
}
