/*
 * Holds the visibleLasers flag that SmokeLaserSpawner reads, and shows or hides the renderers of
 * child objects tagged "Laser". Lasers start hidden.
 */
using UnityEngine;

public class SmokeLasers : MonoBehaviour {

    public bool visibleLasers;
	// Use this for initialization
	void Start ()
    {
        LasersInvisible();
    }
	
	// Update is called once per frame
	void Update ()
    {
       
	}

    public void LasersVisible()
    {
        foreach (Transform child in transform)
        {
            if (child.tag == "Laser")
            {
                child.gameObject.GetComponent<Renderer>().enabled = true;
            }
        }
        // The flag is set so that lasers spawned later follow the same visibility through
        // SmokeLaserSpawner.
        visibleLasers = true;
    }

    public void LasersInvisible()
    {
        foreach (Transform child in transform)
        {
            if (child.tag == "Laser")
            {
                child.gameObject.GetComponent<Renderer>().enabled = false;
            }
        }
        visibleLasers = false;
    }
}
