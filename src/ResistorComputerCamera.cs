/*
 * Zooms the main camera in to a fixed spot and back out over `duration` seconds, driven by Update
 * each frame while zooming or zoomOut is set. UpdateTargetPosition must run before a zoom, because
 * it stores the current size and rig position that both directions interpolate from and return to.
 * Finishing the zoom-in hides the object named OpenMenuButton and fires an optional narration
 * trigger. Finishing the zoom-out turns AutoCam and the star canvas back on and shows that button
 * again.
 */
using Narrate;
using UnityEngine;
using UnityStandardAssets._2D;
using UnityStandardAssets.Cameras;

public class ResistorComputerCamera : MonoBehaviour
{
    public Camera mainCamera;
    public Camera overviewCamera;
    public GameObject cameraRig;
    public OverviewCamera overviewCameraScript;
    public float elapsed = 0;
    public float elapsedTime;
    public float duration = 1f;
    public float zoomNormal;
    public float zoomClose = 0.11f;
    public float xTargetPosition;
    public float yTargetPosition;
    public bool zooming = false;
    public bool zoomOut = false;

    private Vector2 targetCameraPosition;
    private Vector2 oldCameraPosition;
    public AutoCam autoCam;

    public ProximityNarrationTrigger proximityNarrationTrigger;

    private GameObject openMenuButton;

    // Update is called once per frame
    void Update()
    {
        if (zooming || zoomOut)
        {
            ZoomResistorCamera();
        }
    }

    public void SwitchCameras()
    {
        mainCamera.enabled = true;
        overviewCamera.enabled = false;
        overviewCameraScript.miniMap = false;
    }

    public void ZoomResistorCamera()
    {
        elapsedTime += Time.deltaTime;
        // elapsed is the 0-to-1 lerp fraction and elapsedTime the seconds for the end test; with
        // duration 1 at 60 fps both grow by about 0.0167 a frame. Lerp clamps fractions above 1,
        // so the last frame lands on the target.
        elapsed += (Time.deltaTime / duration);
        if (zooming)
        {
            if (overviewCameraScript.view2)
            {
                // In view2 the zoom starts from the overview script's second camera size instead
                // of zoomNormal.
                mainCamera.orthographicSize = Mathf.Lerp(overviewCameraScript.mainCameraSize2, zoomClose, elapsed);
            }
            else
            {
                mainCamera.orthographicSize = Mathf.Lerp(zoomNormal, zoomClose, elapsed);
            }
            cameraRig.transform.localPosition = Vector2.Lerp(oldCameraPosition, targetCameraPosition, elapsed);

            if (elapsedTime > duration)
            {
                zooming = false;
                elapsed = 0;
                elapsedTime = 0;
                // The button is looked up here and kept, so the zoom-out relies on a finished
                // zoom-in having set it.
                openMenuButton = GameObject.Find("OpenMenuButton");
                openMenuButton.SetActive(false);
                if (proximityNarrationTrigger != null) {
                    proximityNarrationTrigger.Trigger ();
                }
            }
        }
        else if (zoomOut)
        {
            mainCamera.orthographicSize = Mathf.Lerp(zoomClose, zoomNormal, elapsed);
            cameraRig.transform.localPosition = Vector2.Lerp(targetCameraPosition, oldCameraPosition, elapsed);

            if (elapsedTime > duration)
            {
                zoomOut = false;
                elapsed = 0;
                elapsedTime = 0;
                autoCam.enabled = true;
                overviewCameraScript.starCanvas.SetActive(true);
                openMenuButton.SetActive(true);
            }
        }
    }

    public void UpdateTargetPosition()
    {
        // Overwritten on each call, so the zoom-out returns to the size the camera had at the last
        // call.
        zoomNormal = mainCamera.orthographicSize;
        oldCameraPosition = cameraRig.transform.localPosition;
        targetCameraPosition = new Vector2(xTargetPosition, yTargetPosition);
    }
}
