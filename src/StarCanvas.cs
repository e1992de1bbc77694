/*
 * Hides the in-level star images as respawns pile up, matching EndPoint's scoring. Manager.Start
 * calls it after counting the attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCanvas : MonoBehaviour
{
    public Image star1;
    public Image star2;
    public Image star3;

    int numberOfRespawns;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetStars()
    {
        numberOfRespawns = SpawnPlayer.spawnPlayerInstance.numberOfRespawns;

        // The checks are independent; for example, 2 respawns hide both star3 and star2.
        if (numberOfRespawns >= 1)
        {
            star3.enabled = false;
        }

        if (numberOfRespawns >= 2)
        {
            star2.enabled = false;
        }

        if (numberOfRespawns >= 3)
        {
            star1.enabled = false;
        }

    }
}
