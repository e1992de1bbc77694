/*
 * Turns lights on once. The first tagged body with a Rigidbody2D plays the switch sound and
 * enables the light; if triggeringControls is set, it also shows the controls and fires narration.
 * The plate then slides sideways to xPlatePosition over plateDuration.
 */
using UnityEngine;

public class StickyPlateLights : MonoBehaviour
{
    public Light lights;
    public float xPlatePosition;
    public AudioSource lightSwitchSound;
    public bool triggered;
    public bool triggeringControls;
    public GameObject controls;
    public Narrate.ProximityNarrationTrigger ProximityNarrationTrigger;
    GameObject pressurePlate;
    Vector2 targetPlatePosition;
    Vector2 oldPlatePosition;

    public float plateDuration = 0.5f;
    float elapsedPlate = 0;
    float elapsedTime = 0;

    void Start()
    {
        pressurePlate = gameObject;
        oldPlatePosition = pressurePlate.transform.position;
        // Keeps y, so only the horizontal position changes.
        targetPlatePosition = new Vector2(xPlatePosition, pressurePlate.transform.position.y);

        // A checkpoint of -1 hides the controls until this plate shows them.
        if (SpawnPlayer.spawnPlayerInstance.checkpointNumber == -1)
        {
            controls.SetActive(false);
        }
    }

    void Update()
    {
        if (triggered)
        {
            // Counted here before MovePlate, so after any trigger elapsedTime stays above 0 for
            // good.
            elapsedTime += Time.deltaTime;
            MovePlate();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The elapsedTime == 0 test makes this one-shot: it passes only before the first slide has
        // begun.
        if (other.GetComponent<Rigidbody2D>() != null && !triggered && elapsedTime == 0)
        {
            if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
            {
                lightSwitchSound.Play();
                triggered = true;
                lights.enabled = true;
                if (triggeringControls)
                {
                    if (controls != null)
                    {
                        controls.gameObject.SetActive(true);
                    }
                    ProximityNarrationTrigger.Trigger();
                }
            }
        }
    }

    void MovePlate()
    {
        elapsedPlate += Time.deltaTime / plateDuration;
        pressurePlate.transform.position = Vector2.Lerp(oldPlatePosition, targetPlatePosition, elapsedPlate);

        if (elapsedTime >= plateDuration)
        {
            triggered = false;
        }
    }
}
