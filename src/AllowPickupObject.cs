/*
 * While a Player-tagged collider is inside the trigger, canPickUp is true and the halo lights
 * unless PickupObjectScript reports something carried; leaving clears both.
 */
using UnityEngine;

public class AllowPickupObject : MonoBehaviour
{
	public bool canPickUp;
	public Light halo;
	public PickupObject PickupObjectScript;

	void Start ()
	{
		halo.enabled = false;
	}
	
	void Update ()
	{
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			canPickUp = true;

			if (!PickupObjectScript.carrying)
			{
				halo.enabled = true;
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			canPickUp = false;
			halo.enabled = false;
		}
	}
}
