/*
 * Runs a weighted plate that opens a curtain. Trigger enters and exits add or subtract the
 * Rigidbody2D mass of each tagged body, and CheckWeight compares the running total with minMass
 * and maxMass. Too heavy starts the manager's alarm, enough sets activate, and too little sets
 * deactivate. Update then lerps plate and curtain toward their targets or back to their start
 * positions until both durations have passed. manager is assigned only on a trigger enter, so
 * CheckWeight runs after an enter has set it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressurePlate : MonoBehaviour
{
    public GameObject pressurePlate;
    public GameObject curtain;
    public Text plateText;
    public AudioSource curtainSound;

    public float yPlatePosition;
    public float yCurtainPosition;
    public float xCurtainPosition;

    /// <summary>
    /// Start positions are read once in Start, while the current pair holds where plate and curtain
    /// stood when the direction last changed.
    /// </summary>
    Vector2 targetPlatePosition;
    Vector2 oldPlatePosition;
    Vector2 currentPlatePosition;
    Vector2 targetCurtainPosition;
    Vector2 oldCurtainPosition;
    Vector2 currentCurtainPosition;

    public float plateDuration = 0.5f;
    public float curtainDuration = 2.0f;
    public float curtainDuration2 = 2.0f;

    float targetWeight;
    int numOfObjects;
    Manager manager;
    GameObject[] objects;
    float massPlaced;
    /// <summary>
    /// After CheckWeight, activate and deactivate are never both set, and movingStuff stays true
    /// until the current move finishes.
    /// </summary>
    bool activate;
    bool deactivate;
    bool movingStuff;

    public float minMass = 9;
    public float maxMass = 11;
    public float targetMass = 9.8f;
    float elapsedCurtain = 0;
    float elapsedPlate = 0;
    float elapsedTime = 0;
    // Start is called before the first frame update
    void Start()
    {
        targetPlatePosition = new Vector2(pressurePlate.transform.position.x, yPlatePosition);
        oldPlatePosition = pressurePlate.transform.position;
        targetCurtainPosition = new Vector2(xCurtainPosition, yCurtainPosition);
        oldCurtainPosition = curtain.transform.position;
        // The label shows a weight in newtons, mass times 9.8, so the default targetMass of 9.8
        // gives about 96.04 N. It is only displayed; CheckWeight uses minMass and maxMass.
        targetWeight = targetMass * 9.8f;

        if (plateText != null)
        {
            plateText.text = (targetWeight).ToString() + " N";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (movingStuff)
        {
            if (activate)
            {
                MovePlate();
                MoveCurtain();
            }
            if (deactivate)
            {
                ReturnPlate();
                ReturnCurtain();                
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        manager = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>();

        if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
        {
            // Once the alarm is on, entering bodies add no mass, though their exits still subtract
            // it.
            if (!manager.alarmTriggered)
            {
                if (other.GetComponent<Rigidbody2D>() != null)
                {
                    massPlaced = massPlaced + other.GetComponent<Rigidbody2D>().mass;
                    numOfObjects++;
                    CheckWeight();
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
        {
            if (other.GetComponent<Rigidbody2D>() != null)
            {
                massPlaced = massPlaced - other.GetComponent<Rigidbody2D>().mass;
                numOfObjects--;
                CheckWeight();
            }
        }
    }

    /// <summary>
    /// Example with minMass 9 and maxMass 11: a crate of mass 10 opens the curtain. Adding a mass 2
    /// object makes 12, which starts the alarm without changing direction. Lifting the crate leaves
    /// 2, below 9, so everything returns.
    /// </summary>
    void CheckWeight()
    {
        if (massPlaced > maxMass)
        {
            manager.AlarmSequence();
        }
        else if (numOfObjects > 0 && massPlaced >= minMass)
        {
            deactivate = false;            
            // Only the first call in a direction restarts the timers and sound, so repeated calls
            // while already opening leave the move running.
            if (!activate)
            {
                if (curtainSound != null)
                {
                    curtainSound.Play();
                }

                activate = true;
                movingStuff = true;
                elapsedCurtain = 0;
                elapsedPlate = 0;
                // Both directions start from where the plate and curtain are now, so reversing
                // mid-travel does not snap them to an end.
                currentPlatePosition = pressurePlate.transform.position;
                currentCurtainPosition = curtain.transform.position;
                elapsedTime = 0;
            }
        }
        else if (numOfObjects <= 0 || massPlaced < minMass)
        {            
            if (!deactivate)
            {
                if (curtainSound != null)
                {
                    curtainSound.Play();
                }

                deactivate = true;
                movingStuff = true;
                elapsedPlate = 0;
                elapsedCurtain = 0;
                currentPlatePosition = pressurePlate.transform.position;
                currentCurtainPosition = curtain.transform.position;
                elapsedTime = 0;
            }
            // Cleared on every light result, so Update runs only the return.
            activate = false;
        }
    }

    void MovePlate()
    {
        // elapsedPlate gains 1 per plateDuration seconds, so with 0.5 a 0.1 s frame adds 0.2. Lerp
        // clamps it at 1, so the plate rests on its target once it passes.
        elapsedPlate += Time.deltaTime / plateDuration;
        pressurePlate.transform.position = Vector2.Lerp(currentPlatePosition, targetPlatePosition, elapsedPlate);
    }

    void MoveCurtain()
    {
        elapsedTime += Time.deltaTime;
        elapsedCurtain += Time.deltaTime / curtainDuration;
        curtain.transform.position = Vector2.Lerp(currentCurtainPosition, targetCurtainPosition, elapsedCurtain);
        // elapsedTime advances only in the curtain methods, so a move ends once both the curtain
        // and plate durations have passed, after 2 s with the defaults.
        if (elapsedTime >= curtainDuration && elapsedTime >= plateDuration)
        {
            movingStuff = false;
            if (curtainSound != null)
            {
                curtainSound.Pause();
            }
        }
    }

    void ReturnPlate()
    {
        elapsedPlate += Time.deltaTime / plateDuration;
        pressurePlate.transform.position = Vector2.Lerp(currentPlatePosition, oldPlatePosition, elapsedPlate);
    }

    void ReturnCurtain()
    {
        elapsedTime += Time.deltaTime;
        // Closing uses curtainDuration2, so it can run at a different speed from opening.
        elapsedCurtain += Time.deltaTime / curtainDuration2;
        curtain.transform.position = Vector2.Lerp(currentCurtainPosition, oldCurtainPosition, elapsedCurtain);
        if (elapsedTime >= curtainDuration2 && elapsedTime >= plateDuration)
        {
            movingStuff = false;
            if (curtainSound != null)
            {
                curtainSound.Pause();
            }
        }
    }
}
