/*
 * In Awake, picks a half-width between maximumX - shrinkRange and maximumX. It moves the right
 * parent to plus that x and the left parent to minus it, so the map shrinks evenly on both sides.
 * For example, maximumX 20 and shrinkRange 5 give a half-width from 15 to 20.
 */
using UnityEngine;

public class MapSizeRandomization : MonoBehaviour
{
    public Transform leftParent;
    public Transform rightParent;
    public float shrinkRange;
    public float maximumX;
    float xValue;
    public Transform relativeSpawnPosition;
    public GameObject spawnPoint;
    public Transform[] checkPointLocations;

    // Use this for initialization
    void Awake()
    {
        xValue = maximumX - Random.Range(0, shrinkRange);
        if (rightParent != null)
        {
            rightParent.localPosition = new Vector2(xValue, rightParent.localPosition.y);
        }
        if (leftParent != null)
        {
            leftParent.localPosition = new Vector2(-xValue, leftParent.localPosition.y);
        }
        if (relativeSpawnPosition != null)
        {
            // Unparenting keeps its world position, which has already moved with its shifted
            // parent, and the spawn point takes that position.
            relativeSpawnPosition.parent = null;
            spawnPoint.transform.position = relativeSpawnPosition.position;
        }
    }
}
