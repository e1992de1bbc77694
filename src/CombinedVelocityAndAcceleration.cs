/*
 * Launch pad that grabs a tagged object entering its trigger, makes its body kinematic, sets an
 * initial velocity along the pad's right axis and adds acceleration each physics step. Three
 * sliders feed it: velocity, acceleration and flight time, each rounded to its own number of
 * decimals. The acceleration slider also rotates an arrow sprite, and the velocity slider moves
 * it. A flight ends when a timed flight reaches velocityTime or when the tracked object reads as
 * null. TSliderInteractable then re-enables the trigger collider and particle speed, and
 * ASliderInteractable restores the acceleration saved from the slider. A player has its control
 * script and animator off during flight and back on at a timed end.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CombinedVelocityAndAcceleration : MonoBehaviour
{
    public bool timingVelocity;
    public ParticleSystem afterburner;
    public ParticleSystem glow;
    public bool isFlying;

    public Slider tSlider;
    public TextMeshProUGUI timerText;
    public byte tDecimals = 1;
    public Slider vSlider;
    public TextMeshProUGUI VText;
    public byte vDecimals;
    public Slider aSlider;
    public TextMeshProUGUI aText;
    public byte aDecimals = 1;
    public GameObject accelerationSprite;
    /// <summary>
    /// Local X for the arrow while velocity is positive; the X captured in Awake is used while
    /// velocity is negative.
    /// </summary>
    public float accelerationSpriteAltPositionX = 4.34f;
    public AudioSource tickingClock;
    public bool vertical;

    public Vector3 playerRotation;


    private float accelerationSpritePositionX;
    private float accelerationSpritePositionY;
    private float accelerationSpritePositionZ;
    private float velocity;
    private float velocityTime;
    /// <summary>
    /// Public so AccelerationStopper can zero it mid-flight; accelerationTemp keeps the slider
    /// value to put back afterwards.
    /// </summary>
    public float acceleration;
    private float accelerationTemp;
    private Animator m_Anim;
    private GameObject player;
    private GameObject flyingObject;
    private Rigidbody2D flyingObjectRB;
    private float instVelocity;
    private float velMagnitude;
    private float totalTime;

    private bool tSliderInteractability;
    private bool aSliderInteractability;
    private float tRounderValue;
    private float aRounderValue;
    private float vRounderValue;

    private string tUnit = "s";
    private string vUnit = "m/s";
    private string aUnit = "m/s<sup>2</sup>";




    /// <summary>
    /// Awake runs before Start, so the sprite's original position is read before ChangeVValue in
    /// InitialSliderStuff can move it.
    /// </summary>
    void Awake()
    {
        accelerationSpritePositionX = accelerationSprite.transform.localPosition.x;
        accelerationSpritePositionY = accelerationSprite.transform.localPosition.y;
        accelerationSpritePositionZ = accelerationSprite.transform.localPosition.z;
    }

    void Start()
    {
        
        InitialSliderStuff();
    }

    void FixedUpdate()
    {
        // Timing counts fixed steps: at 0.02 s and velocityTime 1.5 the flight stops on the step
        // where totalTime first reaches 1.5, about 75 steps.
        if (timingVelocity && isFlying) {
            totalTime += Time.deltaTime;
            if (totalTime >= velocityTime) {
                // isFlying is cleared before the two calls because both branch on it to unlock and
                // re-arm.
                isFlying = false;
                TSliderInteractable();
                ASliderInteractable();
                if (flyingObject != null) {
                    // The body goes back to non-kinematic physics at zero velocity, so a timed
                    // flight ends at rest.
                    flyingObject.GetComponent<Rigidbody2D>().isKinematic = false;
                    flyingObject.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
                    if (flyingObject.tag == "Player") {
                        player.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = true;
                        // The player keeps its entry X and Y rotation, and Z returns to 0, undoing
                        // the alignment made on entry.
                        player.transform.eulerAngles = new Vector3(playerRotation.x, playerRotation.y, 0);
                        m_Anim.enabled = true;
                    }
                }
            }
            else if (flyingObject == null) {
                // A destroyed tracked object reads as null, which ends the flight without the
                // release steps.
                isFlying = false;
                ASliderInteractable();
                TSliderInteractable();
            }
        }
        // Runs after the timer check, so a flight that ended this step is not pushed again.
        if (isFlying && flyingObject != null) {
            if (flyingObjectRB != null) {
                if (!vertical) {
                    velMagnitude = Mathf.Sqrt(Mathf.Pow(flyingObjectRB.velocity.x, 2) + Mathf.Pow(flyingObjectRB.velocity.y, 2));
                    if (Vector2.Dot(flyingObjectRB.velocity, transform.right) > 0) {
                        // Rebuilt from speed magnitude with the sign along transform.right; at 4 m/s
                        // along it and a = -1, one 0.02 s step gives 3.98 m/s.
                        instVelocity = acceleration * Time.deltaTime + velMagnitude;
                    } else {
                        instVelocity = acceleration * Time.deltaTime - velMagnitude;
                    }
                    flyingObjectRB.velocity = transform.right * instVelocity;
                }
                else if (vertical) {
                    // Example: vy 2, acceleration 1 and a 0.02 s step give 2.02, written along
                    // transform.right.
                    instVelocity = acceleration * Time.deltaTime + flyingObjectRB.velocity.y;
                    flyingObjectRB.velocity = transform.right * instVelocity;
                }
            }
        } else if (isFlying && flyingObject == null) {
            isFlying = false;
            ASliderInteractable();
            TSliderInteractable();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // && binds tighter than ||, so the nonzero-velocity test applies only to Player; Moveable
        // and Pickupable objects are caught even at zero velocity.
        if ((velocity != 0) && other.tag == "Player" || (other.tag == "Moveable" || other.tag == "Pickupable")) {
            
            if (other.tag == "Pickupable") {
                // A Pickupable that is still being carried is ignored.
                if (!other.GetComponent<PickupObject>().carrying) {
                    flyingObject = other.gameObject;
                    // Snapping to the pad's position gives every flight the same start point.
                    other.transform.position = transform.position;
                    if (flyingObject.GetComponent<Rigidbody2D>() != null) {
                        flyingObjectRB = flyingObject.GetComponent<Rigidbody2D>();
                        flyingObjectRB.isKinematic = true;
                        flyingObjectRB.velocity = transform.right * velocity;
                    }
                    isFlying = true;
                    ASliderInteractable();
                    if (timingVelocity) {
                        totalTime = 0;
                        TSliderInteractable();
                    }
                    // Turning off the pad's own collider blocks further enters during a flight;
                    // TSliderInteractable turns it back on at the end.
                    GetComponent<BoxCollider2D>().enabled = false;
                    UpdateParticleVelocity(0);
                }
            }
            else {
                GetComponent<BoxCollider2D>().enabled = false;
                UpdateParticleVelocity(0);
                flyingObject = other.gameObject;
                other.transform.position = transform.position;
                if (flyingObject.GetComponent<Rigidbody2D>() != null) {
                        flyingObjectRB = flyingObject.GetComponent<Rigidbody2D>();
                        flyingObjectRB.isKinematic = true;
                        flyingObjectRB.velocity = transform.right * velocity;
                }
                if (other.tag == "Player") {
                    player = other.gameObject;
                    // The entry rotation is stored so that a timed end can restore its X and Y.
                    playerRotation = player.transform.eulerAngles;
                    m_Anim = player.GetComponent<Animator>();
                    player.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().enabled = false;
                    // Parameters are set to idle values before the animator is disabled.
                    m_Anim.SetFloat("vSpeed", 0);
                    m_Anim.SetFloat("Speed", 0);
                    m_Anim.SetBool("Crouch", false);
                    m_Anim.enabled = false;
                    // The player is aligned to the pad's Z angle.
                    other.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z);
                }
                isFlying = true;
                ASliderInteractable();
                if (timingVelocity) {
                    totalTime = 0;
                    TSliderInteractable();
                }
            }
        }
    }

    void ChangeVValue(float value)
    {
        VText.text = value.ToString("n" + vDecimals) + " " + vUnit;
        // With vDecimals 0 the multiplier is 1, so 3.6 becomes 4 and the "n0" text also shows 4.
        velocity = Mathf.Round(value * vRounderValue) / vRounderValue;
        UpdateParticleVelocity(velocity);

        // At exactly zero velocity the sprite keeps its current position.
        if (velocity > 0) 
        {
            accelerationSprite.transform.localPosition = new Vector3(accelerationSpriteAltPositionX, accelerationSpritePositionY, accelerationSpritePositionZ);
        }
        else if (velocity < 0) 
        {
            accelerationSprite.transform.localPosition = new Vector3(accelerationSpritePositionX, accelerationSpritePositionY, accelerationSpritePositionZ);
        }
    }

    void ChangeTValue(float value)
    {
        timerText.text = value.ToString("n" + tDecimals) + " " + tUnit;
        velocityTime = Mathf.Round(value * tRounderValue) / tRounderValue;
    }

    void ChangeAValue(float value)
    {
        aText.text = value.ToString("n" + aDecimals) + " " + aUnit;
        acceleration = Mathf.Round(value * aRounderValue) / aRounderValue;
        // Saved slider value that ASliderInteractable restores after a flight, undoing any zeroing
        // by AccelerationStopper.
        accelerationTemp = acceleration;
        if (acceleration > 0 && !vertical) 
        {
            // These are world angles, unlike the local angles AccelerationSlider uses, so the
            // parent's rotation does not affect the arrow.
            accelerationSprite.transform.eulerAngles = new Vector3(0, 0, -90);
        }
        else if (acceleration < 0 && !vertical)
        {
            accelerationSprite.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        else if (acceleration > 0 && vertical) {
            accelerationSprite.transform.eulerAngles = new Vector3(0, 0, 0);
        } 
        else if (acceleration < 0 && vertical)
        {
            accelerationSprite.transform.eulerAngles = new Vector3(0, 0, 180);
        }
        else if (acceleration == 0)
        {
            accelerationSprite.transform.eulerAngles = new Vector3(0, 90, 90);
        }
    }

    public void TSliderInteractable()
    {
        if (isFlying) {
            tSlider.interactable = false;
            tickingClock.Play();
        }
        else if (!isFlying) {
            // Restores the interactability read at the end of InitialSliderStuff, then re-arms the
            // pad with its collider and the current slider velocity.
            tSlider.interactable = tSliderInteractability;
            tickingClock.Pause();
            GetComponent<BoxCollider2D>().enabled = true;
            UpdateParticleVelocity(velocity);
        }
    }

    public void ASliderInteractable() 
    {
        if (isFlying) {
            aSlider.interactable = false;
        }
        else if (!isFlying) {
            // This restore runs on every non-flying call, including those from the null-object
            // path.
            acceleration = accelerationTemp;
            aSlider.interactable = aSliderInteractability;
        }
    }

    void InitialSliderStuff() {
        // Each multiplier is set only for 0, 1 or 2 decimals.
        if (vDecimals == 0)
        {
            vRounderValue = 1f;
        }
        else if (vDecimals == 1)
        {
            vRounderValue = 10f;
        }
        else if (vDecimals == 2)
        {
            vRounderValue = 100f;
        }

        if (aDecimals == 0)
        {
            aRounderValue = 1f;
        }
        else if (aDecimals == 1)
        {
            aRounderValue = 10f;
        }
        else if (aDecimals == 2)
        {
            aRounderValue = 100f;
        }

        if (tDecimals == 0)
        {
            tRounderValue = 1f;
        }
        else if (tDecimals == 1)
        {
            tRounderValue = 10f;
        }
        else if (tDecimals == 2)
        {
            tRounderValue = 100f;
        }

        // Each handler runs once after registration, so the velocity, time and acceleration
        // fields, the particle speed and the sprite match the sliders before the first flight.
        tSlider.onValueChanged.AddListener(ChangeTValue);
        ChangeTValue(tSlider.value);

        vSlider.onValueChanged.AddListener(ChangeVValue);
        ChangeVValue(vSlider.value);

        aSlider.onValueChanged.AddListener(ChangeAValue);
        ChangeAValue(aSlider.value);

        // Read after the handlers and before any flight, so these hold the inspector setting that
        // the unlock calls restore.
        tSliderInteractability = tSlider.interactable;
        aSliderInteractability = aSlider.interactable;
    }

    void UpdateParticleVelocity(float velocity) {
        var ab = afterburner.main;
        var gl = glow.main;
        gl.startSpeed = velocity;
        ab.startSpeed = velocity;
    }


    
}
