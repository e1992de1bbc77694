using UnityEngine;

/// <summary>
/// Ends the shooter's flight when its current projectile enters this trigger; other objects are
/// ignored.
/// </summary>
public class ProjectileCatcher : MonoBehaviour
{
    public ProjectileShooter PSScript;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject == PSScript.theProjectile) {
            PSScript.EndFlight();
        }
    }
}
