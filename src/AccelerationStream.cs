/*
 * Trigger zone that speeds up a tagged body by rewriting its Rigidbody2D velocity each physics
 * step along the zone's right or up axis. OnTriggerEnter2D records the body and starts a run when
 * acceleration is nonzero, and FixedUpdate then adds acceleration times the step. A timed run ends
 * in Update once totalTime reaches accelerationTime; an untimed run ends in OnTriggerExit2D.
 * During a run the optional VelocityShooter's collider is off and its particle speed is zero, and
 * both are restored when the run ends.
 */
using UnityEngine;

public class AccelerationStream : MonoBehaviour
{
    /// <summary>
    /// Written by AccelerationSlider; at zero, entering objects are ignored.
    /// </summary>
    public float acceleration;
    /// <summary>
    /// Written by AccelerationSliderTimer after rounding.
    /// </summary>
    public float accelerationTime;
    public AccelerationSliderTimer aSliderTimerScript;
    public VelocityShooter vShooterScript;
    public bool timingAcceleration;
    public bool isAccelerating;
    public float totalTime;
    public bool vertical;

    private GameObject flyingObject;
    private Rigidbody2D flyingObjectRB;
    private float instVelocity;
    private float velMagnitude;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        if (isAccelerating && flyingObject != null) {
            // The launcher pad is optional; without one only the body is accelerated.
            if (vShooterScript != null) {
                vShooterScript.velocityCollider.enabled = false;
                UpdateParticleVelocity(0);
            }
            // Both branches apply the same update and only touch kinematic bodies; a non-kinematic
            // body keeps whatever velocity physics gives it.
            if (vShooterScript != null && vShooterScript.timingVelocity && flyingObjectRB.isKinematic && vShooterScript.isFlying) {
                if (!vertical) {
                    // Horizontal motion is rebuilt along transform.right from speed magnitude,
                    // with the sign of its direction along transform.right; at 3 m/s against it and
                    // a = 2, one 0.02 s step gives 0.04 - 3 = -2.96.
                    velMagnitude = Mathf.Sqrt(Mathf.Pow(flyingObjectRB.velocity.x, 2) + Mathf.Pow(flyingObjectRB.velocity.y, 2));
                    if (Vector2.Dot(flyingObjectRB.velocity, transform.right) > 0) {
                        instVelocity = acceleration * Time.deltaTime + velMagnitude;
                    } else {
                        instVelocity = acceleration * Time.deltaTime - velMagnitude;
                    }
                    flyingObjectRB.velocity = transform.right * instVelocity;
                }
                else if (vertical) {
                    // Only the y component is carried over, so any x motion is dropped; at vy = 1,
                    // a = -9.8 and a 0.02 s fixed step this gives 0.804 along transform.up.
                    instVelocity = acceleration * Time.deltaTime + flyingObjectRB.velocity.y;
                    flyingObjectRB.velocity = transform.up * instVelocity;
                }
            }
            else if (flyingObjectRB.isKinematic) {
                if (!vertical) {
                    velMagnitude = Mathf.Sqrt(Mathf.Pow(flyingObjectRB.velocity.x, 2) + Mathf.Pow(flyingObjectRB.velocity.y, 2));
                    if (Vector2.Dot(flyingObjectRB.velocity, transform.right) > 0) {
                        instVelocity = acceleration * Time.deltaTime + velMagnitude;
                    } else {
                        instVelocity = acceleration * Time.deltaTime - velMagnitude;
                    }
                    flyingObjectRB.velocity = transform.right * instVelocity;
                }
                else if (vertical) {
                    instVelocity = acceleration * Time.deltaTime + flyingObjectRB.velocity.y;
                    flyingObjectRB.velocity = transform.up * instVelocity;
                }
            }
        }
    }

    void Update()
    {
        // The timer advances with frame time in Update, so a run can end up to one frame after
        // accelerationTime.
        if (timingAcceleration && isAccelerating) {
            totalTime += Time.deltaTime;
            if (totalTime >= accelerationTime) {
                isAccelerating = false;
                // isAccelerating is cleared first because SliderInteractable reads it to choose
                // unlock and pause.
                aSliderTimerScript.SliderInteractable();

                print(flyingObjectRB.velocity.magnitude);

                // Dropping the references stops FixedUpdate from pushing the body any further.
                flyingObjectRB = null;
                flyingObject = null;
                if (vShooterScript != null) {
                    if (vShooterScript.velocityCollider != null) {
                        vShooterScript.velocityCollider.enabled = true;
                    }
                    UpdateParticleVelocity(vShooterScript.velocity);
                }
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other) {
        if (acceleration != 0) {
            if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable") {
                isAccelerating = true;
                flyingObject = other.gameObject;
                flyingObjectRB = flyingObject.GetComponent<Rigidbody2D>();
                // totalTime restarts from zero and the timer slider locks only when the entering
                // body is kinematic.
                if (timingAcceleration && flyingObjectRB.isKinematic) {
                    totalTime = 0;
                    aSliderTimerScript.SliderInteractable();
                }
            }
        }
    }

    /// <summary>
    /// In timed mode, leaving the zone changes nothing; Update ends the run.
    /// </summary>
    void OnTriggerExit2D (Collider2D other) {
        // Only the tracked object leaving ends an untimed run.
        if (!timingAcceleration && other.gameObject == flyingObject) {
            isAccelerating = false;
            flyingObject = null;
            flyingObjectRB = null;
            if (vShooterScript != null) {
                vShooterScript.velocityCollider.enabled = true;
                UpdateParticleVelocity(vShooterScript.velocity);
            }
        }
    }

    /// <summary>
    /// MainModule is a struct that forwards to its particle system, so setting startSpeed on the
    /// local copy takes effect.
    /// </summary>
    void UpdateParticleVelocity(float velocity) {
        var ab = vShooterScript.afterburner.main;
        var gl = vShooterScript.glow.main;
        gl.startSpeed = velocity;
        ab.startSpeed = velocity;
    }
}
