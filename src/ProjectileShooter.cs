/*
 * Turns the cannon into a two-step launcher. A player, Moveable or Pickupable object that enters
 * the trigger while the cannon is empty is parked at a loading spot and frozen kinematic. A mouse
 * click on the cannon then releases it with the velocity read from two sliders. VelocityUpdate
 * runs at Start and is public for other callers; it rounds the slider values, aims the cannon and
 * the loaded object, and keeps that object parked. While the object flies, Update watches for it
 * being destroyed or for the Manager alarm, and EndFlight restores the gravity scale, colliders
 * and controls saved at load and shows the cannon again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProjectileShooter : MonoBehaviour
{
    public Transform loadedSpot;
    public Transform ballLoadedSpot;
    public AudioSource loadingSound;
    public AudioSource firingSound;
    public Transform cannonParent;
    public Canvas projectileCanvas;
    public ParticleSystem flare;
    public Slider xSlider;
    public TextMeshProUGUI xText;
    public Slider ySlider;
    public TextMeshProUGUI yText;

    public float vDecimals = 1;
    private string vUnit = "m/s";
    /// <summary>
    /// Power of ten used for rounding to vDecimals places; for example, a factor of 10 turns 3.46
    /// into Round(34.6)/10 = 3.5.
    /// </summary>
    private float vRounderValue;

    public GameObject theProjectile;
    private bool flying;
    private bool loaded;
    private Rigidbody2D theProjectileRB;
    private Animator m_Anim;
    public bool horizontalStart = true;
    public bool positiveStart = true;

    private float xVelocity;
    private float yVelocity;
    private float projectileZRotation;
    private float xCannonRotation;
    private float yCannonRotation;

    public float projectileGravityScale = 1;

    private float oldGravityScale;
    private float oldColliderSize;
    private Vector2 oldColliderOffset;

    private Manager ManagerScript;

    private void Start()
    {
        // Maps vDecimals of 0, 1 or 2 to a rounding factor of 1, 10 or 100.
        if (vDecimals == 0)
        {
            vRounderValue = 1;
        }
        else if (vDecimals == 1)
        {
            vRounderValue = 10;
        }
        else if (vDecimals == 2)
        {
            vRounderValue = 100;
        }
        // Runs once so the labels, cannon aim and cached velocities match the sliders' starting
        // values before any shot.
        VelocityUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        if(flying)
        {
            // ManagerScript is assigned only during a load, and flying can only become true after
            // a load, so it is set whenever this check runs.
            if(theProjectile == null || ManagerScript.alarmTriggered)
            {
                EndFlight();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only an empty, idle cannon accepts a new object; the loaded and flying flags block a
        // second object until EndFlight.
        if(loaded == false && flying == false)
        {
            if(other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
            {
                // The Manager is always taken from the object tagged Player, whichever object
                // entered.
                ManagerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>();
                if(ManagerScript.alarmTriggered == false)
                {
                    loadingSound.Play();
                    flare.Play();
                    theProjectile = other.gameObject;
                    loaded = true;
                    // The player is parked at loadedSpot and every other object at ballLoadedSpot;
                    // only x and y are copied from the spot.
                    if (theProjectile.tag == "Player")
                    {
                        theProjectile.transform.position = new Vector2(loadedSpot.position.x, loadedSpot.position.y);
                    }
                    else
                    {
                        theProjectile.transform.position = new Vector2(ballLoadedSpot.position.x, ballLoadedSpot.position.y);
                    }
                    // Applies the aim computed by the most recent VelocityUpdate.
                    theProjectile.transform.rotation = Quaternion.Euler(0, 0, projectileZRotation);

                    if (theProjectile.GetComponent<Rigidbody2D>() != null)
                    {
                        theProjectileRB = theProjectile.GetComponent<Rigidbody2D>();
                        // Zeroing the velocity and making the body kinematic hold the object at
                        // the spot until firing. The original gravity scale is saved for
                        // EndFlight, and projectileGravityScale is used for the flight.
                        theProjectileRB.velocity = transform.right * 0f;
                        theProjectileRB.isKinematic = true;
                        oldGravityScale = theProjectileRB.gravityScale;
                        theProjectileRB.gravityScale = projectileGravityScale;
                    }

                    if (theProjectile.tag == "Player")
                    {
                        // Resets the running, falling and crouch animation parameters and disables
                        // player controls until EndFlight gives them back.
                        m_Anim = theProjectile.GetComponent<Animator>();
                        m_Anim.SetFloat("vSpeed", 0f);
                        m_Anim.SetFloat("Speed", 0f);
                        m_Anim.SetBool("Crouch", false);
                        theProjectile.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().allowPlayerControls = false;
                    }
                    else if (theProjectile.tag == "Pickupable" && theProjectile.GetComponent<PickupObject>().carrying == true)
                    {
                        // Clears the carrying flag so a pickup that was being held is released
                        // into the cannon.
                        theProjectile.GetComponent<PickupObject>().carrying = false;
                    }
                }
            }
        }
    }

    private void OnMouseDown()
    {
        if(loaded && flying == false)
        {
            flare.Stop();
            firingSound.Play();
            loaded = false;
            flying = true;
            // Sets the launch velocity from the rounded slider values before making the body
            // dynamic again, then hides the cannon and its canvas for the flight.
            theProjectileRB.velocity = new Vector2(xVelocity, yVelocity);
            theProjectileRB.isKinematic = false;
            cannonParent.gameObject.SetActive(false);
           projectileCanvas.enabled = false;

            if (theProjectile.tag == "Player")
            {
                m_Anim.SetBool("Rolling", true);
                // The player flies on a smaller circle collider with the box collider off. The
                // original offset and radius are saved here so EndFlight can put them back.
                theProjectile.GetComponent<BoxCollider2D>().enabled = false;
                oldColliderOffset = theProjectile.GetComponent<CircleCollider2D>().offset;
                oldColliderSize = theProjectile.GetComponent<CircleCollider2D>().radius;
                theProjectile.GetComponent<CircleCollider2D>().offset = new Vector2(0.04f, -0.33f);
                theProjectile.GetComponent<CircleCollider2D>().radius = 0.28f;

            }
        }
    }

    public void EndFlight()
    {
        // The flags are cleared and the cannon shown even when the projectile has been destroyed;
        // object restoration runs only if it still exists.
        loaded = false;
        flying = false;
        cannonParent.gameObject.SetActive(true);
        projectileCanvas.enabled = true;

        if(theProjectile != null)
        {
            // Puts the object upright again, undoing the aim rotation applied while loaded.
            theProjectile.transform.rotation = Quaternion.Euler(0, 0, 0);

            if (theProjectile.tag == "Player")
            {
                theProjectile.GetComponent<CircleCollider2D>().offset = oldColliderOffset;
                theProjectile.GetComponent<CircleCollider2D>().radius = oldColliderSize;
                theProjectile.GetComponent<BoxCollider2D>().enabled = true;
                theProjectile.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().allowPlayerControls = true;
                m_Anim.SetBool("Rolling", false);
            }

            // Restores the gravity scale saved at load and leaves the body under normal dynamic
            // physics.
            theProjectileRB.gravityScale = oldGravityScale;
            theProjectileRB.isKinematic = false;
            // Clearing both references lets the next object load and stops VelocityUpdate from
            // moving this one.
            theProjectile = null;
            theProjectileRB = null;
        }
    }

    public void VelocityUpdate()
    {
        // The labels show the raw slider values formatted with vDecimals (for example "n1" gives
        // "3.5 m/s"), while the stored velocities are rounded with vRounderValue.
        xText.text = xSlider.value.ToString("n" + vDecimals) + " " + vUnit;
        yText.text = ySlider.value.ToString("n" + vDecimals) + " " + vUnit;

        xVelocity = Mathf.Round(xSlider.value * vRounderValue) / vRounderValue;
        yVelocity = Mathf.Round(ySlider.value * vRounderValue) / vRounderValue;

        // Atan gives radians, and multiplying by 57.29578 converts them to degrees. For x = -3 and
        // y = 3, Atan(-1) is -45°, so the cannon pitch is -45, it faces Y -90, and the projectile
        // Z is -45 + 90 = 45.
        if (xVelocity < 0)
        {
            yCannonRotation = -90;
            xCannonRotation = 57.29578f * Mathf.Atan(yVelocity / xVelocity);
            projectileZRotation = 57.29578f * Mathf.Atan(yVelocity / xVelocity) + 90;
        }

        else if (xVelocity > 0)
        {
            // For x = 3 and y = 3, Atan(1) is 45°, so the pitch is -45, the cannon faces Y 90, and
            // the projectile Z is 45 - 90 = -45.
            yCannonRotation = 90;
            xCannonRotation = -(57.29578f * Mathf.Atan(yVelocity / xVelocity));
            projectileZRotation = 57.29578f * Mathf.Atan(yVelocity / xVelocity) - 90;
        }

        else if (xVelocity == 0)
        {
            if (yVelocity > 0)
            {
                xCannonRotation = -90;
                projectileZRotation = 0;
                yCannonRotation = 90;
            }
            else if (yVelocity < 0)
            {
                xCannonRotation = 90;
                projectileZRotation = 180;
                yCannonRotation = 90;
            }
            else if (yVelocity == 0)
            {
                // With both velocities zero, horizontalStart and positiveStart choose a resting
                // aim: horizontal to the right or left, or straight up or down.
                if (horizontalStart == true)
                {
                    xCannonRotation = 0;
                    if (positiveStart == true)
                    {
                        projectileZRotation = -90;
                        yCannonRotation = 90;
                    }
                    else
                    {
                        projectileZRotation = 90;
                        yCannonRotation = -90;
                    }
                }
                else
                {
                    if (positiveStart == true)
                    {
                        xCannonRotation = -90;
                        projectileZRotation = 0;
                    }
                    else
                    {
                        xCannonRotation = 90;
                        projectileZRotation = 180;
                    }
                    yCannonRotation = 90;
                }
            }
        }


        // X pitches the cannon, and Y (90 or -90) turns it to face right or left.
        cannonParent.rotation = Quaternion.Euler(xCannonRotation, yCannonRotation, 0);

        // Keeps any object still held by the cannon matched to the new aim and parked at its spot.
        if (theProjectile != null)
        {
            theProjectile.transform.rotation = Quaternion.Euler(0, 0, projectileZRotation);

            if (theProjectile.tag == "Player")
            {
                theProjectile.transform.position = new Vector2(loadedSpot.position.x, loadedSpot.position.y);
            }
            else
            {
                theProjectile.transform.position = new Vector2(ballLoadedSpot.position.x, ballLoadedSpot.position.y);
            }
        }
    }
}
