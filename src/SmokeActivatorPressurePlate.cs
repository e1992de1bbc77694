/*
 * Plays a sandstorm while a body rests on the plate. The first Rigidbody2D to enter becomes the
 * activator: it starts the particles and wind and makes the SmokeLasers on each of laserParents
 * show its lasers. Only that same object leaving undoes it all. Update eases the plate down while
 * triggered and back up otherwise.
 */
using UnityEngine;

public class SmokeActivatorPressurePlate : MonoBehaviour
{
    public GameObject pressurePlate;
    public float targetYPlatePosition;
    Vector2 targetPlatePosition;
    Vector2 oldPlatePosition;
    public ParticleSystem sandStorm;
    public bool triggered;
    public AudioSource windSound;
    public float plateSmooth = 2.0f;
    public GameObject[] laserParents;

    GameObject activator;

    void Start()
    {
        targetPlatePosition = new Vector2(pressurePlate.transform.position.x, targetYPlatePosition);
        oldPlatePosition = pressurePlate.transform.position;
    }

    void Update()
    {
        if (triggered)
        {
            MovePlate();
        }

        if (!triggered)
        {
            ReturnPlate();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Rigidbody2D>() != null)
        {
            if (!triggered)
            {
                triggered = true;
                // While this body stays, later bodies are ignored and their exits do nothing.
                activator = other.gameObject;
                sandStorm.Play();
                windSound.Play();
                for (int i = 0; i < laserParents.Length; i++)
                {
                    laserParents[i].GetComponent<SmokeLasers>().LasersVisible();
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (activator != null)
        {
            if (activator.GetComponent<Rigidbody2D>() != null)
            {
                if (triggered && other.gameObject == activator)
                {
                    sandStorm.Stop();
                    // Clear removes particles that are already alive, so the storm vanishes at
                    // once.
                    sandStorm.Clear();
                    windSound.Pause();
                    for (int i = 0; i < laserParents.Length; i++)
                    {
                        laserParents[i].GetComponent<SmokeLasers>().LasersInvisible();
                    }
                    triggered = false;
                    activator = null;
                }
            }
        }
    }

    void MovePlate()
    {
        // Each frame covers a fraction deltaTime times plateSmooth of the remaining gap, an easing
        // that slows near the target: at 60 fps and 2.0, about 3.3% per frame.
        pressurePlate.transform.position = Vector2.Lerp(pressurePlate.transform.position, targetPlatePosition, Time.deltaTime * plateSmooth);
    }

    void ReturnPlate()
    {
        pressurePlate.transform.position = Vector2.Lerp(pressurePlate.transform.position, oldPlatePosition, Time.deltaTime * plateSmooth);
    }
}
