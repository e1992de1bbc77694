/*
 * Switches off a set of lasers once, and only while the alarm is off. A Moveable or Pickupable
 * object that enters is destroyed, while the player just steps on; either way the lasers are
 * hidden and the plate slides in local space to yPlatePosition. When the slide ends, done blocks
 * any further trigger.
 */
using UnityEngine;

public class StickyPlateLasers : MonoBehaviour
{
    public GameObject lasers;
    public float yPlatePosition;
    public AudioSource offSound;
    bool triggered;

    Vector2 targetPlatePosition;
    Vector2 oldPlatePosition;

    public float plateDuration = 0.5f;
    float elapsedPlate = 0;
    float elapsedTime = 0;
    Manager ManagerScript;
    bool done;

    void Start()
    {
        // Local position, so yPlatePosition is measured in the parent's space.
        oldPlatePosition = transform.localPosition;
        targetPlatePosition = new Vector2(transform.localPosition.x, yPlatePosition);
    }

    // Update is called once per frame
    void Update()
    {
        if (triggered)
        {
            MovePlate();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!done)
        {
            ManagerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>();

            if (!triggered)
            {
                if (!ManagerScript.alarmTriggered)
                {
                    if (other.tag == "Moveable" || other.tag == "Pickupable")
                    {
                        offSound.Play();
                        // The plate consumes the object that switched it.
                        Destroy(other.gameObject);
                        lasers.SetActive(false);
                        triggered = true;
                    }
                    else if (other.tag == "Player")
                    {
                        offSound.Play();
                        lasers.SetActive(false);
                        triggered = true;
                    }
                }
            }
        }
    }

    void MovePlate()
    {
        elapsedTime += Time.deltaTime;
        elapsedPlate += Time.deltaTime / plateDuration;
        transform.localPosition = Vector2.Lerp(oldPlatePosition, targetPlatePosition, elapsedPlate);

        // With the default 0.5 s, elapsedPlate also reaches 1 at this point, so the plate sits on
        // its target.
        if (elapsedTime >= plateDuration)
        {
            triggered = false;
            done = true;
        }
    }
}
