/*
 * Keeps a spinning pickup that hands out Tool. Start hides Tool, then hands it over at once if the
 * spawn checkpoint has already reached checkPointNumber. Otherwise the player entering the trigger
 * does it, and any narration fires first.
 */
using UnityEngine;

public class NewTool : MonoBehaviour
{
    public GameObject Tool;
    public float xRotation = 15.0f;
    public float yRotation = 30.0f;
    public float zRotaiton;
    public int checkPointNumber;
    public Narrate.ProximityNarrationTrigger ProximityNarrationTrigger;

    // Start is called before the first frame update
    void Start()
    {
        Tool.SetActive(false);
        
        if (SpawnPlayer.spawnPlayerInstance != null)
        {
            if (SpawnPlayer.spawnPlayerInstance.checkpointNumber >= checkPointNumber)
            {
                ActivateTool();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Degrees per second are the three fields times 3, so the defaults spin 45 around x and 90
        // around y.
        transform.Rotate((new Vector3(xRotation, yRotation, zRotaiton)) * Time.deltaTime * 3);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if(ProximityNarrationTrigger != null)
            {
                ProximityNarrationTrigger.Trigger();
            }
            ActivateTool();
        }
    }

    void ActivateTool()
    {
        Tool.SetActive(true);                            
        // Unity destroys children along with their parent, so Tool stays only if it does not sit
        // beneath this object.
        Destroy(gameObject);
    }
}
