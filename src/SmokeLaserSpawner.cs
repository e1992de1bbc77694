/*
 * Fires a laser prefab from spawnLocation every fireRate seconds at a speed randomised once at
 * start, and parents each laser to laserParent. Visibility follows SL.visibleLasers. Each new
 * laser's renderer is set to match it at spawn, and every frame all children tagged "Laser" under
 * this object are shown or hidden to match.
 */
using UnityEngine;

public class SmokeLaserSpawner : MonoBehaviour
{
    public GameObject laserSpawner;
    public GameObject laser;
    public Transform spawnLocation;
    public float fireRate;
    public float laserScaleY;
    public float laserScaleX = 1f;
    public float approxVelocity = 10f;
    public float velocityRange = 5f;
    public float velocity;
    public float spawnerXRotation;
    public float spawnerYRotation;
    public float spawnerZRotation;
    public SmokeLasers SL;
    public GameObject laserParent;




    private float nextLaser;
    // Use this for initialization
    void Start()
    {
        // Overwrites any inspector value with 1.4 times this object's height.
        laserScaleY = transform.localScale.y * 1.4f;
        // Float Random.Range includes both ends, so 10 plus or minus 5 gives any value from 5 to
        // 15.
        velocity = approxVelocity + Random.Range(-velocityRange, velocityRange);
    }



    void Update()
    {

        if (Time.time > nextLaser)
        {
            Quaternion spawnRotation = Quaternion.Euler(spawnerXRotation, spawnerYRotation, spawnerZRotation);
            // nextLaser starts at 0, so the first laser fires on the first frame.
            nextLaser = Time.time + fireRate;
            GameObject laserClone = Instantiate(laser, spawnLocation.position, spawnRotation) as GameObject;
            laserClone.transform.localScale = new Vector2(laserScaleX, laserScaleY);
            // The per-frame child loop below only reaches these lasers if laserParent is this
            // object.
            laserClone.transform.parent = laserParent.transform;

            laserClone.GetComponent<Rigidbody2D>().velocity = transform.right * velocity;

            if (!SL.visibleLasers)
            {
                laserClone.GetComponent<Renderer>().enabled = false;
            }

            else if (SL.visibleLasers)
            {
                laserClone.GetComponent<Renderer>().enabled = true;
            }
        }

        if(SL.visibleLasers)
        {
            foreach (Transform child in transform)
            {
                if (child.tag == "Laser")
                {
                    child.gameObject.GetComponent<Renderer>().enabled = true;
                }
            }
        }
        else if (!SL.visibleLasers)
        {
            foreach (Transform child in transform)
            {
                if (child.tag == "Laser")
                {
                    child.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }





    }
}
