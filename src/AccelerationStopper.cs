/*
 * Trigger that halts tagged bodies carrying a Rigidbody2D. In catching mode it freezes a
 * non-kinematic body by making it kinematic; otherwise it zeroes the linked
 * CombinedVelocityAndAcceleration's acceleration.
 */
using UnityEngine;

public class AccelerationStopper : MonoBehaviour
{
    public CombinedVelocityAndAcceleration CombinedVAndAScript;
    public bool catchingFreeFall;
    Rigidbody2D flyingObjectRB;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D (Collider2D other) {
        if ((other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable") && other.GetComponent<Rigidbody2D>() != null) {
            flyingObjectRB = other.GetComponent<Rigidbody2D>();
            // A body that is already kinematic, or any body when catchingFreeFall is off, falls
            // through to the acceleration reset.
            if (!flyingObjectRB.isKinematic && catchingFreeFall)
            {
                flyingObjectRB.isKinematic = true;
            }
            else if (CombinedVAndAScript != null) 
            {
                CombinedVAndAScript.acceleration = 0;
            }
        }
    }
}
