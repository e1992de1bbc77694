/*
 * At Awake, spawns one laser centred between two holder objects, stretches it to span them, and
 * parents it under laserParent.
 */
using UnityEngine;

public class LaserHolder : MonoBehaviour {

    public GameObject laser;
    public GameObject holder1;
    public GameObject holder2;
    public float spawnXRotation;
    public float spawnYRotation;
    public float spawnZRotation;
    
    public GameObject laserParent;

    private GameObject laserClone;

    private Vector2 spawnLocation;
    private float laserScaleY;
    private float laserScaleX = 1f;
    void Awake ()
    {

        float xDist = holder1.transform.position.x - holder2.transform.position.x;
        float yDist = holder1.transform.position.y - holder2.transform.position.y;

        float dist = Vector2.Distance(holder1.transform.position, holder2.transform.position);

        // Aligned holders use the signed axis difference, which is negative when holder1 sits
        // below or left of holder2 and then mirrors the laser. Diagonal holders use the distance,
        // which is never negative. Example: holders at y 3 and 1 on the same x give 2 * 1.4 = 2.8.
        if (xDist == 0)
        {
            laserScaleY = (yDist) * 1.4f;
        }
        else if (yDist == 0)
        {
            laserScaleY = (xDist) *1.4f;
        }
        else
        {
            laserScaleY = (dist) * 1.4f;
        }

        
        // This is the midpoint, so holders at x 0 and 4 give x 2.
        spawnLocation.x = (holder1.transform.position.x + holder2.transform.position.x)/2;
        spawnLocation.y = (holder1.transform.position.y + holder2.transform.position.y)/2;


        Quaternion spawnRotation = Quaternion.Euler(spawnXRotation, spawnYRotation, spawnZRotation);
        laserClone = Instantiate(laser, spawnLocation, spawnRotation) as GameObject;
        laserClone.transform.localScale = new Vector2(laserScaleX, laserScaleY);
        laserClone.transform.parent = laserParent.transform;
    }
}
