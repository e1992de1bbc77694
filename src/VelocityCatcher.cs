/*
 * Trigger that catches launched objects. Any Rigidbody2D that enters is made dynamic and, when
 * freezeVelocity is set and it is not tagged Laser, brought to rest. For the player, it turns
 * input and animation back on and restores the rotation saved by the linked shooter. The connected
 * flags choose which linked script learns the flight ended: the timed shooter, the acceleration
 * stream or the combined shooter.
 */
using UnityEngine;

public class VelocityCatcher : MonoBehaviour
{
    private Animator m_Anim;
    private GameObject player;
    public bool connectedToTimer;
    public VelocityShooterTimer vShooterTimerScript;
    public VelocityShooter vShooterScript;
    public CombinedVelocityAndAcceleration CombinedVelAndAccScript;
    public AccelerationStream AccelerationStreamScript;
    public bool freezeVelocity;
    public bool connectedToCombinedShooter;
    public bool connectedToAcceleration;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.GetComponent<Rigidbody2D>() != null)
        {
            // Undoes the kinematic state the shooters put on the body, so gravity acts on it
            // again.
            other.GetComponent<Rigidbody2D>().isKinematic = false;
            if(other.tag != "Laser" && freezeVelocity == true)
            {
                other.GetComponent<Rigidbody2D>().velocity = transform.right * 0f;
            }

            if(other.tag == "Player")
            {
                player = other.gameObject;
                m_Anim = player.GetComponent<Animator>();
                player.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = true;
                m_Anim.enabled = true;
                if (vShooterScript != null)
                {
                    // If both shooter scripts are assigned, the combined shooter's rotation wins
                    // because it is applied last.
                    player.transform.eulerAngles = new Vector3(vShooterScript.playerRotation.x, vShooterScript.playerRotation.y, 0f);
                }
                if (CombinedVelAndAccScript != null)
                {
                    player.transform.eulerAngles = new Vector3(CombinedVelAndAccScript.playerRotation.x, CombinedVelAndAccScript.playerRotation.y, 0f);
                }
            }

            if(connectedToTimer == true && other.tag != "Laser")
            {
                // isFlying must be cleared before SliderInteractable, because that method reads
                // the flag to decide whether to unlock the slider and pause the ticking clock.
                vShooterScript.isFlying = false;
                vShooterTimerScript.SliderInteractable();
            }

            if(connectedToAcceleration == true)
            {
                // Pushes the stream's totalTime one unit past its accelerationTime.
                AccelerationStreamScript.totalTime = AccelerationStreamScript.accelerationTime + 1;
            }

            if(connectedToCombinedShooter == true && other.tag != "Laser")
            {
                // Cleared before the two slider calls for the same reason as the timed shooter
                // above.
                CombinedVelAndAccScript.isFlying = false;
                CombinedVelAndAccScript.ASliderInteractable();
                CombinedVelAndAccScript.TSliderInteractable();
            }
        }
    }
}
