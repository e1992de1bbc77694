/*
 * On level load, removes child checkpoints the run has already reached. If a curtain checkpoint
 * has been passed and this parent handles curtains, it also marks every CPcurtains-tagged plate as
 * triggered.
 */
using UnityEngine;

public class CheckPointParent : MonoBehaviour
{
    GameObject[] plates;
    public bool checkPointCurtains;


    // Start is called before the first frame update
    void Start()
    {

        foreach (Transform child in transform)
        {
            // Every child needs a Checkpoint component. checkpointNumber starts at -1, so on a
            // fresh run a checkpoint numbered 0 survives.
            if (child.GetComponent<Checkpoint>().checkPointNumber <= SpawnPlayer.spawnPlayerInstance.checkpointNumber)
            {
                Destroy(child.gameObject);
            }
        }
        
        if (SpawnPlayer.spawnPlayerInstance.CP == true && checkPointCurtains == true)
        {
            plates = GameObject.FindGameObjectsWithTag("CPcurtains");

            for (int i = 0; i < plates.Length; i++)
            {
                plates[i].GetComponent<StickyPlate>().triggered = true;
            }
           
        }

    }


}
