/*
 * Once AlarmTriggered is called, flashes a spotlight between red and white every lightIntervals
 * seconds, with no call that stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpotLightAlarm : MonoBehaviour {
    public Light spotLight;
    private IEnumerator alternateLights;

    public float lightIntervals = 0.5f;

	// Use this for initialization
	void Start ()
    {
        spotLight = GetComponent<Light>();
        // The enumerator is created only here, so AlarmTriggered must not run before Start.
        alternateLights = AlternatingLights();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    IEnumerator AlternatingLights()
    {
        while(true)
        {
            spotLight.color = Color.red;
            // Example: lightIntervals 0.5 gives one full red and white cycle per second.
            yield return new WaitForSeconds(lightIntervals);
            spotLight.color = Color.white;
            yield return new WaitForSeconds(lightIntervals); 

        }
        
        
    }

    public void AlarmTriggered()
    {
        StartCoroutine(alternateLights);
    }
}
