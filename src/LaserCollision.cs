/*
 * Decides what a laser does on contact. At a spawner or catcher the laser is destroyed. On the
 * player or a movable or pickupable object it hides its renderer and calls the Manager's
 * AlarmSequence. With velocityMatch on and no alarm yet, a hit object moving at nearly the laser's
 * speed also lowers the respawn count. With laserPersistence on, a coroutine shows the laser again
 * after each restart pause and stops the recorded object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserCollision : MonoBehaviour {
    public bool laserPersistence;
    public bool velocityMatch;
    private Manager manager;
    /// <summary>
    /// Kept so that a later contact can stop the running loop before starting a new one.
    /// </summary>
    private IEnumerator laserDissappearance;
    private GameObject laserTrigger;

    public float acceptableDifference = 0.1f;

	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

        void OnTriggerEnter2D (Collider2D other)
    {
        if (other.tag == "LaserSpawner" || other.tag == "LaserCatcher")
        {
                // No return follows, so the tag checks below still run in this call.
                Destroy(this.gameObject);
        }
        
        if (other.tag == "Moveable" || other.tag == "Player" || other.tag == "Pickupable")
        {
            // manager is only set here, on a hit, and LaserDissappearance depends on it.
            manager = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>(); 
            if (velocityMatch && !manager.alarmTriggered ) 
            {
                 float otherVelocity = other.GetComponent<Rigidbody2D>().velocity.magnitude;
                 float thisVelocity = (GetComponent<Rigidbody2D>().velocity).magnitude;
                // For example, speeds of 4.95 and 5.0 differ by 0.05, which is within the default
                // 0.1.
                if (Mathf.Abs(otherVelocity - thisVelocity) <= acceptableDifference)
                {
                    SpawnPlayer.spawnPlayerInstance.numberOfRespawns --;
                }
            }
            //deactivate game render 
            if (GetComponent<Renderer>() != null)
            {
                GetComponent<Renderer>().enabled = false;
            }

            manager.AlarmSequence();

            if (laserPersistence)
            {
                //set up coroutine
                if (other.tag != "Player" && other.GetComponent<Rigidbody2D>() != null)
                {
                    // The player is never recorded, so only other bodies have their velocity
                    // zeroed later.
                    laserTrigger = other.gameObject;
                }
         
                // Each contact restarts the loop; an earlier one is stopped first.
                if (laserDissappearance != null)
                {
                    StopCoroutine(laserDissappearance);
                }
                laserDissappearance = LaserDissappearance();
                StartCoroutine(laserDissappearance);
            }
            
        }
    }

    IEnumerator LaserDissappearance ()
    {
        // Repeats for as long as manager exists, showing the laser again every restartPause
        // seconds.
        while (manager != null)
        {
            yield return new WaitForSeconds (manager.restartPause);
            GetComponent<Renderer>().enabled = true;
            if (laserTrigger != null)
            {
                laserTrigger.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
        }
        
    }     
}
