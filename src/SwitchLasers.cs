/*
 * While the linked Switch is swinging on, activates Laser-tagged children of laserParent1 and
 * deactivates those of laserParent2, and swinging off does the reverse. The state it sets persists
 * after the switch's flags clear.
 */
using UnityEngine;

public class SwitchLasers : MonoBehaviour
{
	public Transform laserParent1;
	public Transform laserParent2;
	public Switch switchScript;

	void Start ()
	{
		
	}
	
	void Update ()
	{
		if (switchScript.switchOn == true)
		{
			OnSwitch();
		}
		else if (switchScript.switchOff == true)
		{
			OffSwitch();
		}
	}

	void OnSwitch()
	{
		// foreach over a Transform visits only its direct children.
		foreach (Transform child in laserParent1)
		{
			if (child.tag == "Laser")
			{
				child.gameObject.SetActive(true);
			}
		}

		foreach (Transform child in laserParent2)
		{
			if (child.tag == "Laser")
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	void OffSwitch()
	{
		foreach (Transform child in laserParent2)
		{
			if (child.tag == "Laser")
			{
				child.gameObject.SetActive(true);
			}
		}
		
		foreach (Transform child in laserParent1)
		{
			if (child.tag == "Laser")
			{
				child.gameObject.SetActive(false);
			}
		}
	}
}
