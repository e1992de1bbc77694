/*
 * A lever the player flips by clicking while inside its trigger, where the halo is lit. A click
 * toggles right, plays a sound, may start the linked curtain and sets switchOn or switchOff.
 * Update then eases the rotation to the matching angle over duration seconds and clears both
 * flags, which SwitchLasers also reads.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
	public float xRotation;
	public Light halo;
	public AudioSource switchSound1;
	public AudioSource switchSound2;
	public bool connectedToCurtain;
	public SwitchCurtain SwitchCurtainScript;

	private bool canSwitch;
	public bool right;

	public bool switchOn;
	public bool switchOff;
	public float onZRotation = -40;
	public float offZRotation = 40;
	public float duration = 0.6f;
	private Quaternion switchOnRotation;
	private Quaternion switchOffRotation;
	private Quaternion currentRotation;

	public float elapsedSwitch = 0;
	public float elapsedTime = 0;

	void Start ()
	{
		// Both targets share xRotation and differ only in z, by default −40 and 40 degrees.
		switchOnRotation = Quaternion.Euler(xRotation, 0, onZRotation);
		switchOffRotation = Quaternion.Euler(xRotation, 0, offZRotation);
		halo.enabled = false;
	}
	
	void Update ()
	{
		if (switchOn == true)
		{
			RotateSwitchOn();
		}
		else if (switchOff == true)
		{
			RotateSwitchOff();
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			halo.enabled = true;
			canSwitch = true;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.tag == "Player")
		{
			halo.enabled = false;
			canSwitch = false;
		}
	}

	public void RotateSwitchOn()
	{
		elapsedTime += Time.deltaTime;

		// elapsedSwitch is the fraction of duration passed: with duration 0.6, after 0.3 s it is
		// 0.5 and the lever is halfway. Quaternion.Lerp clamps it at 1.
		elapsedSwitch += Time.deltaTime/duration;

		transform.rotation = Quaternion.Lerp(currentRotation, switchOnRotation, elapsedSwitch);

		if (elapsedTime >= duration)
		{
			switchOn = false;
			switchOff = false;
			elapsedSwitch = 0;
			elapsedTime = 0;
		}
	}

	public void RotateSwitchOff()
	{
		elapsedTime += Time.deltaTime;

		elapsedSwitch += Time.deltaTime/duration;

		transform.rotation = Quaternion.Lerp(currentRotation, switchOffRotation, elapsedSwitch);

		if (elapsedTime >= duration)
		{
			switchOff = false;
			switchOff = false;
			elapsedSwitch = 0;
			elapsedTime = 0;
		}
	}

	void OnMouseDown()
	{
		// Clicks are ignored mid-swing, so the start rotation and timers aren't reset during
		// motion.
		if (canSwitch == true && !switchOn && !switchOff)
		{
			if (!right)
			{
				// Starting from the present rotation makes the swing begin where the lever
				// actually is.
				currentRotation = transform.rotation;
				elapsedSwitch = 0;
				elapsedTime = 0;
				right = !right;
				switchOn = true;
				switchOff = false;
				switchSound1.Play();

				if (connectedToCurtain == true)
				{
					SwitchCurtainScript.SetInitials(true);
				}
			}

			else if (right)
			{
				currentRotation = transform.rotation;
				elapsedSwitch = 0;
				elapsedTime = 0;
				right = !right;
				switchOn = false;
				switchOff = true;
				switchSound2.Play();

				if (connectedToCurtain == true)
				{
					SwitchCurtainScript.SetInitials(false);
				}
			}
		}
	}
}
