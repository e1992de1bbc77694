/*
 * Sets up the level's overview camera from the player's saved checkpoint progress and lets other
 * code retarget it later. The three arrays are parallel by index: camera i, target i and
 * checkpoint limit i belong together. Start first disables every overview camera, then hands one
 * camera and one target to the AutoCam and the OverviewCamera script. SwitchCamera repeats that
 * handoff for a given index.
 */
using UnityEngine;

public class ChangeOverviewCamera : MonoBehaviour
{
    public UnityStandardAssets.Cameras.AutoCam AutoCamScript;

    public Camera[] overviewCameras;
    public GameObject[] alternateTargets;
    public int[] maxCPPerCamera;

    public OverviewCamera OverviewCameraScript;
    SpawnPlayer SpawnPlayerScript;
    // Start is called before the first frame update
    void Start()
    {
        SpawnPlayerScript = SpawnPlayer.spawnPlayerInstance;

        for (int i = 0; i < overviewCameras.Length; i++)
        {
            overviewCameras[i].enabled = false;
        }

        for (int i = 0; i < overviewCameras.Length; i++)
        {
            // The first index whose limit is at or above the checkpoint wins. For example, limits
            // {2, 5} with checkpoint 3 pick index 1. If no limit matches, the AutoCam keeps
            // targeting the player and camera2 is left as it was.
            if (SpawnPlayerScript.checkpointNumber <= maxCPPerCamera[i])
            {
                AutoCamScript.m_AutoTargetPlayer = false;
                AutoCamScript.SetTarget(alternateTargets[i].transform);
                OverviewCameraScript.AlternateTargetScript = alternateTargets[i].GetComponent<AlternateCameraTarget>();

                OverviewCameraScript.camera2 = overviewCameras[i];

                break;
            }
        }

    }

    public void SwitchCamera (int cameraNumber)
    {
        AutoCamScript.SetTarget(alternateTargets[cameraNumber].transform);
        OverviewCameraScript.AlternateTargetScript = alternateTargets[cameraNumber].GetComponent<AlternateCameraTarget>();

        // A visible overview is swapped to the new camera and stays visible. A hidden one only has
        // its camera reference changed, so it stays hidden.
        if (OverviewCameraScript.camera2.enabled == true)
        {
            OverviewCameraScript.camera2.enabled = false;
            OverviewCameraScript.camera2 = overviewCameras[cameraNumber];
            OverviewCameraScript.camera2.enabled = true;
        }
        else
        {
            OverviewCameraScript.camera2 = overviewCameras[cameraNumber];
        }
    }


}
