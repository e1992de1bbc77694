/*
 * Registers this marker with the OverviewCamera as either the start or the end marker, then sizes
 * it between normalMarkerSize and largeMarkerSize. Start blends the two sizes by percentOverview,
 * while UpdateMarkerSize snaps to one size depending on miniMap.
 */
using UnityEngine;

public class DistanceMarkerSize : MonoBehaviour
{
	public float normalMarkerSize = 2.25f;
	public float largeMarkerSize;
	public bool isStartMarker;
	private GameObject overviewCamera;
	private OverviewCamera overviewCameraScript;
	private AlternateCameraTarget AlternateTargetScript;

	void Start ()
	{
		overviewCamera = GameObject.Find ("OverviewCamera");
		overviewCameraScript = overviewCamera.GetComponent<OverviewCamera> ();
		AlternateTargetScript = overviewCameraScript.AlternateTargetScript;

		if (isStartMarker == true) {
			overviewCameraScript.startMarker = gameObject;
		} else 
			overviewCameraScript.endMarker = gameObject;

		// Mathf.Lerp clamps t to the range 0 to 1: with normal 2.25, large 4.25 and a
		// percentOverview of 0.5, the marker scale is 3.25.
		var markerSize = Mathf.Lerp (normalMarkerSize, largeMarkerSize, AlternateTargetScript.percentOverview);
		transform.localScale = new Vector2 (markerSize, markerSize);
	}
	public void UpdateMarkerSize()
	{
		if (overviewCameraScript.miniMap == true) {
			transform.localScale = new Vector2 (largeMarkerSize, largeMarkerSize);
		} else if (overviewCameraScript.miniMap == false) {
			transform.localScale = new Vector2 (normalMarkerSize, normalMarkerSize);
		}
	}
}
