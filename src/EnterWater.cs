/*
 * Switches the player between walking and swimming as it crosses this trigger. On entry it enables
 * SwimmerController, disables the platformer scripts and animator, and sets drag, the swimming
 * sprite and the up button. On exit it reverses each of these and resets rotation. Any collider
 * not tagged "Laser" also makes a splash, at most once per 0.2 s. Update advances timePassed and
 * each splash resets it.
 */
using UnityEngine;
//for swapping scripts
using UnityStandardAssets._2D;

public class EnterWater : MonoBehaviour {

	public GameObject player;
	public Rigidbody2D playerRB;
	public PlatformerCharacter2D normalController;
	public float linearDrag = 3;
	Animator m_Anim;
	public AudioSource ambientWater;
	public AudioSource splash;
	public ParticleSystem splashParticles;
	public float splashYOffset = -1;

	public Sprite swimmingSprite;
	Quaternion swimmerRotation;
	Quaternion walkerRotation;

	public GameObject upButton;
	public GameObject jumpButton;

	public float playerVelocity = 5;

	SwimmerController swimScript;

	// Use this for initialization

	bool awake;
	void Start () {
		// Detaching lets the splash particles move to each contact point. Their local scale then
		// equals their world scale, so setting it to one gives them unit size whatever this
		// object's scale is.
		transform.DetachChildren ();
		splashParticles.transform.localScale = new Vector3 (1, 1, 1);
		player= GameObject.FindGameObjectWithTag ("Player");
		playerRB = player.GetComponent<Rigidbody2D> ();
		swimScript = player.GetComponent<SwimmerController> ();
		walkerRotation = Quaternion.Euler (0, 0, 0);
		m_Anim = player.GetComponent<Animator> ();
		normalController = player.GetComponent<PlatformerCharacter2D>();
		awake = true;
	}
	
	// Update is called once per frame
	void Update () {
		timePassed += Time.deltaTime;
	}
	float timePassed;
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag != "Laser" && awake && timePassed > .2f) {
			timePassed = 0;
			splash.Play ();
			splashParticles.transform.position = new Vector3 (other.transform.position.x, other.transform.position.y + splashYOffset, other.transform.position.z);
			splashParticles.Play ();		
			// Every splashing entry resets the swim speed to playerVelocity, not only the player's
			// entry.
			swimScript.m_MaxSpeed = playerVelocity;
		}
		if (other.gameObject == player) {
			if (ambientWater != null) {
				ambientWater.Play ();
			}
			swimScript.enabled = true;
			player.GetComponent<Platformer2DUserControl>().enabled = false;
			player.GetComponent<PlatformerCharacter2D>().enabled = false;
			swimScript.isSwimming = true;
			upButton.SetActive (true);
			jumpButton.SetActive (false);
			// Water resistance comes from Rigidbody2D drag; exit sets it back to 0.
			playerRB.drag = linearDrag;
			m_Anim.enabled = false;
			player.GetComponent<SpriteRenderer> ().sprite = swimmingSprite;
			// Turns the player to match its current diagonal of motion straight away.
			// RotateSwimmer changes nothing if either velocity component is zero.
			swimScript.RotateSwimmer();
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag != "Laser" && timePassed > .2f) {
			timePassed = 0;
			splash.Play();
			splashParticles.transform.position = new Vector3 (other.transform.position.x, other.transform.position.y + splashYOffset, other.transform.position.z);
			splashParticles.Play ();
		}
		if (other.gameObject == player) {
			if (ambientWater != null) {
				ambientWater.Pause ();
			}
			player.GetComponent<Platformer2DUserControl>().enabled = true;
			player.GetComponent<PlatformerCharacter2D>().enabled = true;
			playerRB.drag = 0;
			swimScript.isSwimming = false;
			swimScript.enabled = false;
			player.transform.rotation = walkerRotation;
			m_Anim.enabled = true;
			upButton.SetActive (false);
			jumpButton.SetActive (true);
		}
	}

}
