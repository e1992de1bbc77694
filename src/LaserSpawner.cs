/*
 * Fires a laser prefab from spawnLocation every fireRate seconds, using the rotation read at Awake
 * and a scale taken from this object's height. Each laser is sent along this object's right axis
 * at velocity. When velocityMatch is on, each laser's LaserCollision is set up to compare speeds.
 * OptimizeFireRate derives fireRate from deltaX, velocity and easeFactor.
 */
using UnityEngine;

public class LaserSpawner : MonoBehaviour {

    public GameObject laser;
    public Transform spawnLocation;
    public int velocity;
    public int approxVelocity = 10;
    public int velocityRange = 5;
    public bool velocityMatch;
    public float acceptableDifference = 0.1f;
    public float fireRate;
    public bool optimizingFireRate;
    public float deltaX;
    public float easeFactor = 3f;
    private float spawnerXRotation;
    private float spawnerYRotation;
    private float spawnerZRotation;
    private float nextLaser;
    private LaserSpawner laserSpawnerInstance;
    private float laserScaleY;
    private float laserScaleX = 1f;



	// Use this for initialization
	void Awake ()
    {
        spawnerXRotation = (transform.eulerAngles.x); 
        spawnerYRotation = (transform.eulerAngles.y);
        spawnerZRotation = (transform.eulerAngles.z);
        if (laserSpawnerInstance == null)
        {
                laserSpawnerInstance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }
	}
    void Start()
    {
        // The laser length is 1.4 times this object's height, so a height of 2 gives 2.8.
        laserScaleY = transform.localScale.y*1.4f;
    }
    // Update is called once per frame
    void Update ()
    {

        // nextLaser starts at 0, so the first laser fires as soon as time has passed zero.
        if (Time.time > nextLaser) {
			Quaternion spawnRotation = Quaternion.Euler (spawnerXRotation, spawnerYRotation, spawnerZRotation);
			nextLaser = Time.time + fireRate;
			GameObject laserClone = Instantiate (laser, spawnLocation.position, spawnRotation) as GameObject;
            laserClone.transform.localScale = new Vector2(laserScaleX, laserScaleY);
            laserClone.GetComponent<Rigidbody2D>().velocity = transform.right * velocity;
            if (velocityMatch)
            {
                // The laser prefab must carry a LaserCollision component.
                laserClone.GetComponent<LaserCollision>().velocityMatch = true;
                laserClone.GetComponent<LaserCollision>().acceptableDifference = acceptableDifference;
            }
            }


        }
    public void OptimizeFireRate()
    {
        // Example: deltaX 20, velocity 10 and easeFactor 3 give (20 + 30) / 100 = 0.5 seconds. A
        // velocity of 0 makes the divisor zero, so fireRate becomes infinite or NaN.
        fireRate = ((deltaX + (velocity * easeFactor))/Mathf.Pow(velocity, 2));
    }


}
