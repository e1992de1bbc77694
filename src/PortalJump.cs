using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Teleports every "Moveable" or "Player" object standing in this trigger, plus whatever the player
/// carries, to the other portal when the up key or a click is pressed while the player is inside.
/// </summary>
public class PortalJump : MonoBehaviour
{
	public GameObject otherPortal;
	public AudioSource teleportSound;
	public bool instantCameraJump;
	public GameObject cameraRig;
	public ChangeOverviewCamera ChangeOverviewScript;
	public int newOverviewNumber;

	/// <summary>
	/// Objects are added on enter and removed on exit; an object entering twice without exiting is
	/// listed twice.
	/// </summary>
	private List<GameObject> objectList = new List<GameObject>();
	private bool playerInside;
	private Vector3 newPosition;
	private Manager ManagerScript;

	void Start ()
	{

	}

	void Update ()
	{
		if (playerInside == true && Input.GetKeyDown("up"))
		{
			TeleportObjects();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Moveable" || other.tag == "Player")
		{
			// add the object that made it to the list if its not null

			if (other.gameObject != null)
			{
				objectList.Add(other.gameObject);
			}
		}

		if (other.tag == "Player")
		{
			playerInside = true;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Moveable" || other.tag == "Player")
		{
			// remove object from the list if it's not null

			if (other.gameObject != null)
			{
				objectList.Remove(other.gameObject);
			}
		}

		if (other.tag == "Player")
		{
			playerInside = false;
		}
	}

	void TeleportObjects()
	{
		// move objects in the portal with the player
		for (int i = 0; i < objectList.Count; i++)
		{
			// Z is forced to 0 so teleported objects stay on the 2D play plane whatever the other
			// portal's depth.
			objectList[i].transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y, 0.0f);
		}

		teleportSound.Play();

		if (ManagerScript == null)
		{
			// Looked up lazily on first teleport and cached; requires a "Player"-tagged object
			// with a Manager component.
			ManagerScript = GameObject.FindWithTag("Player").GetComponent<Manager>();
		}

		// move carried object to portal
		if (ManagerScript.playerIsCarrying)
		{
			ManagerScript.carriedObject.transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y, 0.0f);
		}

		// if instantCameraJump = true then the camera immediately follows to the same position as the portal
		if (instantCameraJump)
		{
			cameraRig.transform.position = otherPortal.transform.position;
		}

		// if an overview camera script is set then the camera moves to a different overview position
		if (ChangeOverviewScript != null)
		{
			ChangeOverviewScript.SwitchCamera(newOverviewNumber);
		}
	}

	void OnMouseDown()
	{
		if (playerInside == true)
		{
			TeleportObjects();
		}
	}
}
