/*
 * Clicking the object picks it up, and clicking it again drops it. Pickup needs
 * AllowPickupScript.canPickUp, and Manager.playerIsCarrying must be false, which stops a second
 * object being taken while one is held. While carrying, gravity is zero, the layer is 9, and
 * Update eases the object toward a point beside the player every frame. Dropping restores the
 * saved gravity scale, sets layer 7 and clears Manager's carried-object fields.
 */
using UnityEngine;

public class PickupObject : MonoBehaviour
{
	public AllowPickupObject AllowPickupScript;
	public float smooth = 13f;
	public float carryDistance;
	public float carryHeight;
	public bool carrying;
	public bool connectedToInstructions;
	public InstructionTextRemoval InstructionRemovalScript;
	private GameObject player;
	private GameObject movingObject;
	private Vector2 goalPosition;
	private float oldGravityScale;
	private Manager ManagerScript;

    void Start ()
    {
		movingObject = gameObject; 
        player = GameObject.FindGameObjectWithTag("Player");
        ManagerScript = player.GetComponent<Manager>();
        // The gravity scale is saved once at start so a drop can restore it after pickup sets it
        // to zero.
        oldGravityScale = movingObject.GetComponent<Rigidbody2D>().gravityScale;
    }
    void Update ()
    {
		if (carrying == true) 
		{
			Carrying ();
		}
    }

	void OnMouseDown () 
	{
		// Dropping checks only carrying, so an object can be dropped even when canPickUp is false.
		if (AllowPickupScript.canPickUp == true && carrying == false && ManagerScript.playerIsCarrying == false)
		{
			carrying = true;
			movingObject.GetComponent<Rigidbody2D>().gravityScale = 0;
			movingObject.layer = 9;
			AllowPickupScript.halo.enabled = false;
			ManagerScript.playerIsCarrying = true;
			ManagerScript.carriedObject = gameObject;
			if (connectedToInstructions == true)
			{
				InstructionRemovalScript.disabled = true;
			}
		} else if (carrying == true) 
		{
			carrying = false;
			movingObject.GetComponent<Rigidbody2D> ().gravityScale = oldGravityScale;
			movingObject.layer = 7;
			ManagerScript.playerIsCarrying = false;
			ManagerScript.carriedObject = null;
		}
	}

	void Carrying ()
	{
		// The sign of the player's x scale gives the facing: a positive sign puts the goal
		// carryDistance to the right, and any other value puts it to the left.
		if (player.transform.localScale.x > 0) {
			goalPosition = new Vector2 (player.transform.position.x + carryDistance, player.transform.position.y + carryHeight);
		} else
			goalPosition = new Vector2 (player.transform.position.x - carryDistance, player.transform.position.y + carryHeight);
		
		// Each frame the object covers the fraction deltaTime × smooth of the remaining gap: at 60
		// fps with smooth 13, that is about 0.22.
		movingObject.transform.position = Vector2.Lerp(movingObject.transform.position, goalPosition, Time.deltaTime * smooth);
		// Velocity is zeroed so physics does not pull the object away from the eased position;
		// both assignments set it to zero.
		movingObject.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
		movingObject.GetComponent<Rigidbody2D>().velocity = transform.up * 0; 
	}
}
