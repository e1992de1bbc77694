/*
 * Controls the zoom of the main camera, camera1, between its normal size and the size of camera2.
 * camera2 stays disabled and only supplies the widest zoom. Z cycles through three zoom levels,
 * and a two-finger pinch zooms freely. Both write AlternateTargetScript.percentOverview and
 * rescale the distance markers and the line from it. With initialOverview set, Start locks the
 * player and hides the UI. Update then runs FirstOverview each frame to move the camera from the
 * door to the overview and on to the player before giving control back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OverviewCamera : MonoBehaviour
{
    public Camera camera1;
    public Camera camera2;
    public bool miniMapAllowed = true;
    public GameObject door;
    public GameObject cameraRig;
    public float doorDelay = 0.5f;
    public float zoomOutDuration = 2f;
    public float overviewDelay = 1f;
    public float zoomInDuration = 2f;
    /// <summary>
    /// miniMap and view2 hold the Z zoom level: both false means normal, view2 means medium and
    /// miniMap means full overview.
    /// </summary>
    public bool miniMap = false;
    public bool view2 = false;
    public float mainCameraSize;
    public float mainCameraSize2 = 15f;
    public AudioSource zoomSound;

    public bool initialOverview = false;
    public bool killInitialOverview = false;
    /// <summary>
    /// elapsed1 and elapsed2 are the normalised progress of the zoom-out and zoom-in phases.
    /// elapsedTotal is the number of seconds since the overview began.
    /// </summary>
    float elapsed1 = 0;
    float elapsed2 = 0;
    float elapsedTotal = 0;
    GameObject spawnPoint;
    UnityStandardAssets.Cameras.AutoCam AutoCamScript;
    public GameObject starCanvas;

    GameObject tools;
    GameObject player;
    GameObject openMenuButton;

    public float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.
    public float minimumDistanceForZoom;
    public DisableCharacter DisableCharacterScript;
    public Narrate.OnEnableNarrationTrigger OnEnableTriggerScript;
    GameObject overviewCamera;
    public AlternateCameraTarget AlternateTargetScript;
    public GameObject startMarker;
    public GameObject endMarker;
    public GameObject line;

    private void Awake()
    {
        // This object's own transform is the point the camera rig flies to during the opening
        // overview.
        overviewCamera = gameObject;
        if (door == null)
        {
            door = GameObject.Find("Door");
        }
        starCanvas = GameObject.Find("StarCanvas");
        AutoCamScript = cameraRig.GetComponent<UnityStandardAssets.Cameras.AutoCam>();
        tools = GameObject.Find("Tools");
        // Caches camera1's starting size as the normal zoom before any code here changes it.
        mainCameraSize = camera1.orthographicSize;
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        openMenuButton = GameObject.Find("OpenMenuButton");
        camera1.enabled = true;
        camera2.enabled = false;
        // killInitialOverview skips the opening move even when initialOverview is set. The rig
        // then starts at the spawn point, with AutoCam following.
        if ((!initialOverview) || killInitialOverview)
        {
            spawnPoint = SpawnPlayer.spawnPlayerInstance.gameObject;
            cameraRig.transform.position = spawnPoint.transform.position;
            miniMapAllowed = true;
            AutoCamScript.enabled = true;
            if(tools != null)
            {
                tools.SetActive(true);
            }
            if(openMenuButton != null)
            {
                openMenuButton.SetActive(true);
            }
        }
        else if (initialOverview)
        {
            cameraRig.transform.position = door.transform.position;
            // AutoCam is turned off so that it does not pull the rig away while FirstOverview
            // positions it directly.
            AutoCamScript.enabled = false;
            if (tools != null)
            {
                tools.SetActive(false);
            }
            if (openMenuButton != null)
            {
                openMenuButton.SetActive(false);
            }
            miniMapAllowed = false;
            DisableCharacterScript.CharacterDisable();
            if (OnEnableTriggerScript != null)
            {
                OnEnableTriggerScript.enabled = false;
            }
            starCanvas.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each Z press moves one step around the cycle. Normal goes to medium (mainCameraSize2,
        // percentOverview 0.1), medium goes to full (camera2's size, percentOverview 1), and full
        // goes back to normal (percentOverview 0).
        if (Input.GetKeyDown(KeyCode.Z) && miniMapAllowed)
        {

            if (!miniMap && !view2)
            {
                camera1.orthographicSize = mainCameraSize2;
                zoomSound.Play();
                view2 = true;
                AlternateTargetScript.percentOverview = 0.1f;
            }
            else if (!miniMap && view2)
            {
                miniMap = true;
                zoomSound.Play();
                view2 = false;
                AlternateTargetScript.percentOverview = 1f;
                camera1.orthographicSize = camera2.orthographicSize;
            } 
            else if (miniMap)
            {
                miniMap = false;
                camera1.orthographicSize = mainCameraSize;
                zoomSound.Play();
                AlternateTargetScript.percentOverview = 0f;
            }
            // Marker scale follows percentOverview linearly. For example, normal size 1 and large
            // size 3 at 0.1 give 1.2.
            if(startMarker != null)
            {
                float startMarkerSize = Mathf.Lerp(startMarker.GetComponent<DistanceMarkerSize>().normalMarkerSize, startMarker.GetComponent<DistanceMarkerSize>().largeMarkerSize, AlternateTargetScript.percentOverview);
                startMarker.transform.localScale = new Vector2(startMarkerSize, startMarkerSize);
            }
            if (endMarker != null)
            {
                float endMarkerSize = Mathf.Lerp(endMarker.GetComponent<DistanceMarkerSize>().normalMarkerSize, endMarker.GetComponent<DistanceMarkerSize>().largeMarkerSize, AlternateTargetScript.percentOverview);
                endMarker.transform.localScale = new Vector2(endMarkerSize, endMarkerSize);
            }
            if( line != null)
            {
                Line lineScript = line.GetComponent<Line>();
                lineScript.UpdateWidth();
            }
        }
            // Runs every frame until FirstOverview clears initialOverview, whether or not Z is
            // pressed.
            if (initialOverview && !killInitialOverview)
            {
                FirstOverview();
            }

        if (Input.touchCount == 2 && miniMapAllowed)
        {
            // Only the first touch is tested against the UI, so a pinch whose first finger is on a
            // UI element is ignored.
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
                // If it's greater than the value, zoom
                if (deltaMagnitudeDiff > minimumDistanceForZoom)
                {
                    // Fingers moving together give a positive difference, which grows the
                    // orthographic size and zooms out. The else branch handles fingers moving
                    // apart, which zooms in. Movement within minimumDistanceForZoom in either
                    // direction leaves the size unchanged.
                    camera1.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                }
                // Else if it's less than the negative value, zoom
                else if (-deltaMagnitudeDiff > minimumDistanceForZoom)
                {
                    
                    camera1.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                }
                // Clamps the size between 2.5 below the normal size and camera2's size. Pinching
                // leaves miniMap and view2 as they were, so the next Z press steps on from the
                // last Z level.
                camera1.orthographicSize = Mathf.Max(camera1.orthographicSize, mainCameraSize - 2.5f);
                camera1.orthographicSize = Mathf.Min(camera1.orthographicSize, camera2.orthographicSize);
                // percentOverview stays at 0 up to mainCameraSize2 + 5 and then rises linearly to
                // 1 at camera2's size. For example, with mainCameraSize2 at 15 and camera2's size
                // at 40, a size of 30 gives (30 − 20) / (40 − 20) = 0.5.
                if (camera1.orthographicSize >= mainCameraSize2+5)
                {
                    AlternateTargetScript.percentOverview = (camera1.orthographicSize - (mainCameraSize2 + 5)) / (camera2.orthographicSize - (mainCameraSize2 + 5));
                }
                else
                {
                    AlternateTargetScript.percentOverview = 0;
                }
                if (startMarker != null)
                {
                    float startMarkerSize = Mathf.Lerp(startMarker.GetComponent<DistanceMarkerSize>().normalMarkerSize, startMarker.GetComponent<DistanceMarkerSize>().largeMarkerSize, AlternateTargetScript.percentOverview);
                    startMarker.transform.localScale = new Vector2(startMarkerSize, startMarkerSize);
                }
                if (endMarker != null)
                {
                    float endMarkerSize = Mathf.Lerp(endMarker.GetComponent<DistanceMarkerSize>().normalMarkerSize, endMarker.GetComponent<DistanceMarkerSize>().largeMarkerSize, AlternateTargetScript.percentOverview);
                    endMarker.transform.localScale = new Vector2(endMarkerSize, endMarkerSize);
                }
                if (line != null)
                {
                    Line lineScript = line.GetComponent<Line>();
                    lineScript.UpdateWidth();
                }
            }
        }

    }

    /// <summary>
    /// Runs on elapsedTotal in phases. It holds at the door for doorDelay, then over
    /// zoomOutDuration moves the rig from the door to this object while widening camera1 to
    /// camera2's size. It holds for overviewDelay, then over zoomInDuration moves to the player and
    /// returns to the normal size. With 0.5, 2, 1 and 2 seconds, the phases end at 0.5, 2.5, 3.5
    /// and 5.5 s. After that it re-enables the controls, the UI and AutoCam, and clears
    /// initialOverview so that Update stops calling it.
    /// </summary>
    public void FirstOverview()
    {
        elapsedTotal += Time.deltaTime;
        if (elapsedTotal > doorDelay && elapsedTotal <= doorDelay + zoomOutDuration)
        {
            // Dividing by the phase length makes elapsed1 run from 0 toward 1 over zoomOutDuration
            // seconds.
            elapsed1 += Time.deltaTime / zoomOutDuration;
            cameraRig.transform.position = Vector2.Lerp(door.transform.position, overviewCamera.transform.position, elapsed1);
            camera1.orthographicSize = Mathf.Lerp(mainCameraSize, camera2.orthographicSize, elapsed1);
        }
        else if(elapsedTotal > (doorDelay + zoomOutDuration + overviewDelay) && elapsedTotal <= (doorDelay + zoomOutDuration + overviewDelay + zoomInDuration))
        {
            elapsed2 += Time.deltaTime / zoomInDuration;
            // The player's position is read each frame, so the move ends where the player
            // currently is.
            cameraRig.transform.position = Vector2.Lerp(overviewCamera.transform.position, player.transform.position, elapsed2);
            camera1.orthographicSize = Mathf.Lerp(camera2.orthographicSize, mainCameraSize, elapsed2);
        }
        else if(elapsedTotal > (doorDelay + zoomOutDuration + overviewDelay + zoomInDuration) )
        {
            miniMapAllowed = true;
            AutoCamScript.enabled = true;
            if (tools != null)
            {
                tools.SetActive(true);
            }
            if (openMenuButton != null)
            {
                openMenuButton.SetActive(true);
            }
            DisableCharacterScript.CharacterEnable();
            initialOverview = false;
            starCanvas.SetActive(true);
            if (OnEnableTriggerScript != null)
            {
                OnEnableTriggerScript.enabled = true;
            }
        }
    }
}
