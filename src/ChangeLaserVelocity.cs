/*
 * Picks a randomised speed once at start, then sets any "Laser"-tagged object entering this
 * trigger to move along this object's right axis at that speed.
 */
using UnityEngine;

public class ChangeLaserVelocity : MonoBehaviour { 

    public int velocityRange;
    public int velocity; 
    public int approxVelocity = 10;


    void Start () 
    {
        // Integer Random.Range excludes its upper bound, so approxVelocity 10 with velocityRange 5
        // gives 5 to 14.
        velocity = approxVelocity + UnityEngine.Random.Range(-velocityRange, velocityRange);
  
    }
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Laser")
        {
            other.GetComponent<Rigidbody2D>().velocity = transform.right * velocity;
        }
    }
}
