/*
 * Slides a curtain between its start position and a target point, with a flare travelling
 * alongside. SetInitials picks the direction, records where the curtain is, resets the timers and
 * starts the sound and the matching flare. Update then runs OnSwitch or OffSwitch each frame until
 * the direction flag clears.
 */
using UnityEngine;

public class SwitchCurtain : MonoBehaviour
{
	public GameObject curtain;
	public AudioSource curtainSound;
	public float xTargetPosition;
	public float yTargetPosition;
	public ParticleSystem flare1;
	public ParticleSystem flare2;
	public bool rightSwitch;
	public bool leftSwitch;

	private Vector2 targetCurtainPosition;
	private Vector2 oldCurtainPosition;
	private Vector2 oldFlarePosition;
	private Vector2 currentCurtainPosition;
	public float elapsedCurtain = 0;
	public float curtainDuration = 2;
	public float elapsedFlare = 0;
	public float flareDuration = 2;
	public float elapsedTime = 0;

	void Start ()
	{
		targetCurtainPosition = new Vector2(xTargetPosition, yTargetPosition);
		// Captured once, so the off direction always returns the curtain to where the scene placed
		// it.
		oldCurtainPosition = curtain.transform.position;
		flare1.transform.localScale = new Vector3(1, 1, 1);
		flare2.transform.localScale = new Vector3(1, 1, 1);
		oldFlarePosition = transform.position;
	}
	
	void Update ()
	{
		if (rightSwitch == true)
		{
			OnSwitch();
			// Each frame the opposite flare is parked at this object's start position and stopped.
			flare2.transform.position = oldFlarePosition;
			flare2.Stop();
		}
		else if (leftSwitch == true)
		{
			OffSwitch();
			flare1.transform.position = oldFlarePosition;
			flare1.Stop();
		}
	}

	void OnSwitch()
	{
		elapsedTime += Time.deltaTime;
		elapsedCurtain += Time.deltaTime/curtainDuration;
		elapsedFlare += Time.deltaTime/flareDuration;
		// Vector2.Lerp clamps the fraction, and assigning a Vector2 to position sets z to 0.
		curtain.transform.position = Vector2.Lerp(currentCurtainPosition, targetCurtainPosition, elapsedCurtain);
		flare1.transform.position = Vector2.Lerp(oldFlarePosition, targetCurtainPosition, elapsedFlare);

		// The sound stops once curtainDuration has passed, but the run ends only when
		// flareDuration has passed too, so it lasts the longer of the two; with both at 2 it ends
		// after 2 s.
		if (elapsedTime >= curtainDuration)
		{
			curtainSound.Stop();

			if (elapsedTime >= flareDuration)
			{
				flare1.Stop();
				rightSwitch = false;
				elapsedCurtain = 0;
				elapsedTime = 0;
				elapsedFlare = 0;
			}
		}
	}

	void OffSwitch()
	{
		elapsedTime += Time.deltaTime;
		elapsedCurtain += Time.deltaTime/curtainDuration;
		elapsedFlare += Time.deltaTime/flareDuration;
		curtain.transform.position = Vector2.Lerp(currentCurtainPosition, oldCurtainPosition, elapsedCurtain);
		flare2.transform.position = Vector2.Lerp(oldFlarePosition, oldCurtainPosition, elapsedFlare);

		if (elapsedTime >= curtainDuration)
		{
			curtainSound.Stop();

			if (elapsedTime >= flareDuration)
			{
				flare2.Stop();
				leftSwitch = false;
				elapsedCurtain = 0;
				elapsedTime = 0;
				elapsedFlare = 0;
			}
		}
	}
	
	public void SetInitials(bool right)
	{
		if (right)
		{
			rightSwitch = true;
			leftSwitch = false;
		}
		else
		{
			rightSwitch = false;
			leftSwitch = true;
		}

		// Starting from the present position lets a reversal mid-slide continue from where the
		// curtain is.
		currentCurtainPosition = curtain.transform.position;
		elapsedCurtain = 0;
		elapsedTime = 0;
		elapsedFlare = 0;

		if (!curtainSound.isPlaying)
		{
			curtainSound.Play();
		}

		if (!flare1.isPlaying && rightSwitch)
		{
			flare1.Play();
		}
		else if (!flare2.isPlaying && leftSwitch)
		{
			flare2.Play();
		}
	}
}
