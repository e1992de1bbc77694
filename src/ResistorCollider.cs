/*
 * Runs the resistor terminal. Entering its trigger while the puzzle is unsolved and no alarm is
 * active hands the view to ResistorComputerCamera. It also freezes the walking or swimming player,
 * hides the tools and the minimap, and shows the canvas once zooming ends. LeaveResistanceTerminal
 * reverses these steps and sets off Manager's alarm if CircuitSolver recorded a second wrong
 * answer. When movingDoor is set, Update slides the door toward its target local position. Start
 * opens the door at once when forceDoorOpen is set and the spawn checkpoint number has reached
 * cPNumberToOpen.
 */
using UnityEngine;
using Narrate;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;

public class ResistorCollider : MonoBehaviour
{
	public ResistorComputerCamera resistorComputerCamera;
	public OverviewCamera overviewScript;
	public CircuitSolver CircuitSolverScript;
	public ProximityNarrationTrigger proximityNarrationTrigger;
	public DisableCharacter DisableCharacterScript;
	public Canvas resistorCanvas;
	public AutoCam autoCam;
	public GameObject cameraRig, tools, resistorDoor, computer;
	public Transform cameraZoomTarget;
	public bool allowCanvas, solved;
	/// <summary>
	/// This offset moves the camera's zoom target vertically away from cameraZoomTarget.
	/// </summary>
	public float yFudgeFactor = -2f;
	public float duration = 1.2f;
	public float xDoorPosition;
	public float yDoorPosition;
	private float elapsed;
	public bool movingDoor;
	private Vector2 targetDoorPosition;
	private Vector2 oldDoorPosition;
	private GameObject player;
	private Manager ManagerScript;
	private SwimmerController swimScript;
	private float xTargetPosition;
	private float yTargetPosition;
	public bool forceDoorOpen;
	public int cPNumberToOpen;
	
	void Start()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
		ManagerScript = player.GetComponent <Manager> ();
		swimScript = player.GetComponent <SwimmerController> ();
		resistorCanvas.enabled = false;
		targetDoorPosition = new Vector2 (xDoorPosition, yDoorPosition);
		// The door's starting position is captured before the force-open branch moves it, so the
		// lerp always runs from the door's scene position.
		oldDoorPosition = resistorDoor.transform.localPosition;
		if (forceDoorOpen == true && SpawnPlayer.spawnPlayerInstance.checkpointNumber >= cPNumberToOpen) {
			resistorDoor.transform.localPosition = targetDoorPosition;
			computer.GetComponent<MeshRenderer>().enabled = false;
			solved = true;
			CircuitSolverScript.computerCollider.enabled = false;
		}
		xTargetPosition = cameraZoomTarget.position.x;
		yTargetPosition = cameraZoomTarget.position.y + yFudgeFactor;
	}

	void Update()
	{
		// The canvas waits until the camera stops zooming, and allowCanvas keeps it hidden unless
		// the player has entered the terminal.
		if (resistorComputerCamera.zooming == false && allowCanvas == true) 
		{
			resistorCanvas.enabled = true;
		}
		if (movingDoor == true) 
		{
			MoveResistorDoor ();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player" && solved == false && ManagerScript.alarmTriggered == false) {
			// The narration trigger is handed to the camera only when one is assigned.
			if (proximityNarrationTrigger != null)
			{
				resistorComputerCamera.proximityNarrationTrigger = proximityNarrationTrigger;
			}
			overviewScript.miniMapAllowed = false;
			resistorComputerCamera.zooming = true;
			resistorComputerCamera.zoomOut = false;
			resistorComputerCamera.SwitchCameras ();
			autoCam.enabled = false;
			tools.SetActive (false);
			// A walking player is frozen through DisableCharacter, while a swimming player has
			// only the swimmer controller switched off; leaving the terminal undoes whichever one
			// applies.
			if (swimScript.isSwimming == false) 
			{
				DisableCharacterScript.CharacterDisable ();
			}
			else if (swimScript.isSwimming == true)  
			{
				swimScript.enabled = false;
			}
			resistorComputerCamera.xTargetPosition = xTargetPosition;
			resistorComputerCamera.yTargetPosition = yTargetPosition;
			resistorComputerCamera.UpdateTargetPosition ();
			allowCanvas = true;
		}
	}

	public void LeaveResistanceTerminal()
	{
		overviewScript.miniMapAllowed = true;
		resistorComputerCamera.zooming = false;
		resistorComputerCamera.zoomOut = true;
		tools.SetActive (true);
		resistorCanvas.enabled = false;
		allowCanvas = false;
		if (swimScript.isSwimming == false) 
		{
			DisableCharacterScript.CharacterEnable ();
		}
		else if (swimScript.isSwimming == true) 
		{
			swimScript.enabled = true;
		}
		// The alarm sounds when the player leaves the terminal, not at the moment the second wrong
		// answer is entered.
		if (CircuitSolverScript.secondWrongAnswer == true) {
			ManagerScript.AlarmSequence ();
		}
	}

	private void MoveResistorDoor ()
	{
		// Elapsed grows by deltaTime / duration, and Vector2.Lerp clamps it at the target. The
		// stop test compares elapsed with duration: at 1.2 s, the door arrives after 1.2 s, and
		// movingDoor clears once elapsed exceeds 1.2, at about 1.44 s.
		elapsed += Time.deltaTime / duration;
		resistorDoor.transform.localPosition = Vector2.Lerp (oldDoorPosition, targetDoorPosition, elapsed);
		if (elapsed > duration) {
			movingDoor = false;
		}
	}
}
