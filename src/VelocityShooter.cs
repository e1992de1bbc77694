/*
 * Launch pad that grabs a player or Moveable object entering its trigger, snaps it to the pad, and
 * sends it along the pad's right axis at velocity while kinematic, so gravity does not bend the
 * path. With timingVelocity on, Update counts the flight time and, after velocityTime, returns the
 * object to dynamic physics at rest, restores player control and rotation, and asks
 * VelocityShooterTimer to unlock its slider. VelocityShooterTimer reads isFlying, and
 * VelocityCatcher clears it.
 */
using UnityEngine;

public class VelocityShooter : MonoBehaviour
{
    public float velocity = 5;

    public float velocityTime;
    public bool timingVelocity;

    public ParticleSystem afterburner;
    public ParticleSystem glow;

    private Animator m_Anim;

    private GameObject player;

    public bool isFlying;

    public Collider2D velocityCollider;

    public Vector3 playerRotation;

    private GameObject flyingObject;
    public VelocityShooterTimer vShooterTimer;

    private float totalTime;

    void Start()
    {
        ParticleSystem.MainModule afterburnerMain = afterburner.main;
        ParticleSystem.MainModule glowMain = glow.main;

        // Particle start speeds follow the launch speed so the effect matches it visually.
        glowMain.startSpeed = velocity;
        afterburnerMain.startSpeed = velocity;

        velocityCollider = gameObject.GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(timingVelocity == true && isFlying == true)
        {
            totalTime += Time.deltaTime;
            // For example, with velocityTime set to 2, the object is stopped on the first frame
            // after 2 s of scaled flight time.
            if (totalTime > velocityTime && isFlying == true)
            {
                if (flyingObject != null)
                {
                    flyingObject.GetComponent<Rigidbody2D>().isKinematic = false;
                    flyingObject.GetComponent<Rigidbody2D>().velocity = transform.right * 0f;
                    isFlying = false;
                    if (flyingObject.tag == "Player")
                    {
                        player.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = true;
                        m_Anim.enabled = true;
                        player.transform.eulerAngles = new Vector3(playerRotation.x, playerRotation.y, 0f);
                    }
                    vShooterTimer.SliderInteractable();
                }
            } 
            else if (isFlying == true && flyingObject == null)
            {
                isFlying = false;
                vShooterTimer.SliderInteractable();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A velocity of zero turns the pad off.
        if((velocity != 0 && (other.tag == "Player" || other.tag == "Moveable")))
        {
            flyingObject = other.gameObject;
            other.GetComponent<Rigidbody2D>().isKinematic = true;
            other.transform.position = transform.position;
            if (other.tag == "Player")
            {
                player = other.gameObject;
                // Saved so this script or VelocityCatcher can restore the player's facing after
                // the flight.
                playerRotation = player.transform.eulerAngles;
                m_Anim = player.GetComponent<Animator>();
                player.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = false;
                m_Anim.SetFloat("vSpeed", 0f);
                m_Anim.SetFloat("Speed", 0f);
                m_Anim.SetBool("Crouch", false);
                // Input is turned off and animation frozen with running, falling and crouch
                // cleared, and the player is turned to the pad's angle.
                m_Anim.enabled = false;
                other.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
            }
            other.GetComponent<Rigidbody2D>().velocity = transform.right * velocity;
            if (timingVelocity == true)
            {
                totalTime = 0;
                // isFlying is set before SliderInteractable so the call locks the slider and
                // starts the ticking clock.
                isFlying = true;
                vShooterTimer.SliderInteractable();
            }
        }
    }
}
