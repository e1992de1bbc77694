/*
 * A trigger zone that lets the player or a movable or pickupable object destroy a linked security
 * bot, but only while the bot is intact and no alarm has fired. The intruder is bounced upward
 * along this object's up axis, and the listed alarm colliders are switched off.
 */
using UnityEngine;

public class KillBotCollider : MonoBehaviour {

    public SecurityBot securityBotScript;
    public Manager managerScript;
    public GameObject[] alarmColliders;
    public float bounceVelocity = 15f;


	// Use this for initialization
	void Start ()
    {
        // The Manager is read from the object tagged "Player", which must exist when Start runs.
        managerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>();
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    
        void OnTriggerEnter2D (Collider2D other)
    {
        if(!securityBotScript.destroyed && !managerScript.alarmTriggered)
        {
            if (other.tag == "Player" || other.tag == "Moveable" || other.tag == "Pickupable")
            {
                other.GetComponent<Rigidbody2D>().velocity = transform.up * bounceVelocity;

                securityBotScript.DestroyBot();

                // Setting destroyed makes SecurityBot.Update start BotDisappears each frame and
                // blocks a second kill on later contacts.
                securityBotScript.destroyed = true;
                for (int i = 0; i < alarmColliders.Length; i++)
                {
         
                    
                    alarmColliders[i].GetComponent<PolygonCollider2D>().enabled = false;
                }

            }
        }
        
        
    }
}
