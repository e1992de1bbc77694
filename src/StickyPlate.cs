/*
 * Opens a curtain once something lands on the plate. The first tagged body with a Rigidbody2D
 * starts the sound and sets triggered, and Update then lerps the plate, the curtain and an
 * optional flare from their start positions toward fixed targets. Without a flare, motion ends
 * when both the curtain and plate durations have passed; with one, it runs until flareDuration.
 * Nothing moves them back.
 */
using UnityEngine;

public class StickyPlate : MonoBehaviour
{
    public GameObject curtain;
    public GameObject pressurePlate;
    public AudioSource curtainSound;
    public ParticleSystem flare;

    public float xCurtainPosition;
    public float yCurtainPosition;
    public float xPlatePosition;
    public float yPlatePosition;
    public float xFlarePosition;
    public float yFlarePosition;
    public bool triggered;

    Vector2 targetCurtainPosition;
    Vector2 oldCurtainPosition;
    Vector2 targetPlatePosition;
    Vector2 oldPlatePosition;
    Vector2 targetFlarePosition;
    Vector2 oldFlarePosition;

    public float plateDuration = 0.5f;
    public float curtainDuration = 1.5f;
    public float flareDuration = 3.0f;
    /// <summary>
    /// These timers are never reset, so a later trigger finds them past their end and stops on the
    /// next frame with everything already at its target.
    /// </summary>
    float elapsedCurtain = 0;
    float elapsedPlate = 0;
    float elapsedFlare = 0;
    float elapsedTime = 0;
    bool flaring;

    void Start()
    {
        // An x of 0 means keep the plate's own x, so a target at exactly world x 0 cannot be
        // chosen.
        if (xPlatePosition == 0)
        {
            xPlatePosition = pressurePlate.transform.position.x;
        }

        oldPlatePosition = pressurePlate.transform.position;
        oldCurtainPosition = curtain.transform.position;
        if (flare != null)
        {
            oldFlarePosition = flare.transform.position;
        }
        targetPlatePosition = new Vector2(xPlatePosition, yPlatePosition);
        targetCurtainPosition = new Vector2(xCurtainPosition, yCurtainPosition);
        targetFlarePosition = new Vector2(xFlarePosition, yFlarePosition);
    }

    void Update()
    {
        if (triggered)
        {
            MovePlate();
            MoveCurtain();

            if (flare != null)
            {
                MoveFlare();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>() != null && !triggered)
        {
            if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
            {
                curtainSound.Play();
                triggered = true;
            }
        }
    }

    void MovePlate()
    {
        elapsedPlate += Time.deltaTime / plateDuration;
        pressurePlate.transform.position = Vector2.Lerp(oldPlatePosition, targetPlatePosition, elapsedPlate);
    }

    void MoveCurtain()
    {
        elapsedTime += Time.deltaTime;
        elapsedCurtain += Time.deltaTime / curtainDuration;
        curtain.transform.position = Vector2.Lerp(oldCurtainPosition, targetCurtainPosition, elapsedCurtain);
        // With a flare, triggered stays set here and the pause repeats each frame until MoveFlare
        // ends the run.
        if (elapsedTime >= curtainDuration && elapsedTime >= plateDuration)
        {
            if(flare == null)
            {
                triggered = false;
            }
            curtainSound.Pause();
        }
    }

    void MoveFlare()
    {
        if (!flaring)
        {
            flare.Play();
            flaring = true;
        }

        elapsedFlare += Time.deltaTime / flareDuration;
        flare.transform.position = Vector2.Lerp(oldFlarePosition, targetFlarePosition, elapsedFlare);

        // This compares elapsedTime, which MoveCurtain has just advanced, so the flare stops
        // flareDuration seconds after the trigger. With the default 3.0, that is also when its own
        // lerp reaches the target.
        if (elapsedTime >= flareDuration)
        {
            flare.Stop();
            triggered = false;
        }
    }
}
