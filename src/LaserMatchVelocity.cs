using UnityEngine;

public class LaserMatchVelocity : MonoBehaviour
{

    public LaserSpawner ThisLaserSpawnerScript;
    public LaserSpawner ThatLaserSpawnerScript;


    // Use this for initialization
    void Start ()
    {
		
	}
     
	
	// Update is called once per frame
	void Update ()
    {
    }
    


    public void MatchThatVelocity()
    {
        // Existing lasers keep their speed; only those spawned after this call use the copied
        // velocity.
        ThisLaserSpawnerScript.velocity = ThatLaserSpawnerScript.velocity;

    }
}
