using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Narrate;

public class DisableCharacter : MonoBehaviour
{

	public NarrationManager NarrationManagerScript;

	public GameObject mobileControls;
	public Image left;
	public Image right;
	public Image up;
	public Image down;
	public Image jump;

	//Store a reference to the player object, player's animation component, and player's control script
	private Animator m_Anim;
	private GameObject player;
	private MonoBehaviour characterController;



	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
	}


	/// <summary>
	/// Throws if no object is tagged Player or it lacks Animator, Rigidbody2D or
	/// PlatformerCharacter2D.
	/// </summary>
	public void CharacterDisable()
	{
		// Find the player object, this time it's Mario and grab his animator
		player = GameObject.FindGameObjectWithTag("Player");
		m_Anim = player.GetComponent<Animator>();

		//Stop movement, animations, and velocity before the player loses control
		m_Anim.SetFloat("vSpeed", 0);
		m_Anim.SetFloat("Speed", 0);
		m_Anim.SetBool("Crouch", false);
		// transform.right times zero is a zero vector, so the body stops dead before control is
		// removed.
		player.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
		// Disable the player's controls
		player.GetComponent<PlatformerCharacter2D>().allowPlayerControls = false;
		left.enabled = false;
		right.enabled = false;
		up.enabled = false;
		down.enabled = false;
		jump.enabled = false;

	}

	/// <summary>
	/// Restores control and the five button images only; animator values and velocity stay as they
	/// were.
	/// </summary>
	public void CharacterEnable()
	{
		// Find the player object, this time it's Mario and grab his animator
		player = GameObject.FindGameObjectWithTag("Player");

		// Re-enable the player's controls
		player.GetComponent<PlatformerCharacter2D>().allowPlayerControls = true;
		left.enabled = true;
		right.enabled = true;
		up.enabled = true;
		down.enabled = true;
		jump.enabled = true;
	}
}
