/*
 * At Start, destroys narrationToBeRemoved in either of two cases. The first is when the saved
 * checkpoint number is at least checkPointNumber. The second is when destroyAfterFirstSpawn is set
 * and SpawnPlayer reports that this is not the first spawn.
 */
using UnityEngine;

public class RemoveNarrations : MonoBehaviour
{
    public GameObject narrationToBeRemoved;
    public int checkPointNumber;
    public bool destroyAfterFirstSpawn;
    // Use this for initialization
    void Start()
    {
        if(SpawnPlayer.spawnPlayerInstance.checkpointNumber >= checkPointNumber)
        {
            if(narrationToBeRemoved != null)
            {
                Destroy(narrationToBeRemoved);
            }
        }
        if(destroyAfterFirstSpawn)
        {
            if(narrationToBeRemoved != null)
            {
                if (!SpawnPlayer.spawnPlayerInstance.firstSpawn)
                {
                    Destroy(narrationToBeRemoved);
                }
            } 
        }
    }

    
}
