/*
 * Cycles the child lasers through the on and off durations listed in onTimes and offTimes, and
 * starts the cycle over when it ends. A coroutine flips lasersOn and Update applies it every
 * frame. On activates every child, while off deactivates only children tagged "Laser".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OscillatingLasers : MonoBehaviour {

    public float[] onTimes;
    public float[] offTimes;

    private bool oscillationRunning;
    private bool lasersOn = true;
	void Start ()
    {
        oscillationRunning = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!oscillationRunning)
        {
            // The coroutine sets oscillationRunning as its first step, so only one loop runs at a
            // time.
            StartCoroutine(LaserOscillation());
        }

        if (lasersOn)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(true);
            }

        }
        else if (!lasersOn)
        {
            foreach (Transform child in transform)
            {
                if (child.tag == "Laser")
                {
                    child.gameObject.SetActive(false);
                }
            }


        }
    }

    IEnumerator LaserOscillation()
    {
        oscillationRunning = true;
        // offTimes must have at least as many entries as onTimes, because both are read at the
        // same index i.
        for(int i = 0; i < onTimes.Length; i++)
        {
            lasersOn = true;
            yield return new WaitForSeconds(onTimes[i]);
            lasersOn = false;
            yield return new WaitForSeconds(offTimes[i]);

        }
        oscillationRunning = false;


    }





}
