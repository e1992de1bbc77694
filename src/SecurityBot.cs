/*
 * Runs a security bot. A coroutine patrols it back and forth, Triggered stops it and raises the
 * alarm, and DestroyBot starts a destruction sequence. Once destroyed is set from outside, Update
 * calls BotDisappears each frame, which turns the lights off and then deactivates the bot. If
 * rejuvinating is set, it then hands over to SecurityBotRejuvinate, which later calls BotReappears
 * to restore position, colour, colliders and patrol.
 */
using System.Collections;
using UnityEngine;

public class SecurityBot : MonoBehaviour
{


    public Light[] lights; 
    public bool inMotion;
    public bool verticalMotion;
    public float botVelocity;
    public float botPauseVelocity;
    public float botVelocityDuration;
    public GameObject bot; 
    public Color destroyedColor;
    public Color triggeredColor;
    public AudioSource destroySound;
    public float destroyDuration = 1f;
    public bool destroyed;
    public AudioSource botNoise;

    public bool rejuvinating;
    public SecurityBotRejuvinate SecurityBotRejuvinateScript;
    public PolygonCollider2D[] triggerColliders;

    

    /// <summary>
    /// Seconds since destruction began; BotReappears resets it so the next destruction is timed
    /// from zero.
    /// </summary>
    private float elapsed;
    private GameObject player;
    private Manager ManagerScript;
    private Animator botAnimator;
    private IEnumerator botMoving;

    /// <summary>
    /// Captured in Start so BotReappears can put the bot back.
    /// </summary>
    private Vector2 originalPosition;
    private Color originalColor;





    // Use this for initialization
    void Start()
    {
        // BotReappears makes a new enumerator, so a returning bot patrols from the start.
        botMoving = MovingBot();
        botAnimator = bot.GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        ManagerScript = player.GetComponent<Manager>();
        


        if (inMotion)
        {
            StartCoroutine(botMoving);
        }

        originalPosition = bot.transform.position;
        // lights needs at least one entry, because the first light's colour is later restored to
        // all of them.
        originalColor = lights[0].color;
    }


    // Update is called once per frame
    void Update()
    {
        if (destroyed)
        {
            // Runs every frame while destroyed stays true; KillBotCollider and
            // SecurityBotRejuvinate set and clear it.
            BotDisappears();
        }
    }

    public void DestroyBot()
    {

        botNoise.Stop();
        destroySound.Play();
        bot.GetComponent<Collider2D>().enabled = false;
        // The bot's Animator needs a bool parameter named "destroyed".
        botAnimator.SetBool("destroyed", true);


        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].color = destroyedColor;
        }


        // The patrol is stopped before velocity is zeroed, otherwise its next step would set the
        // bot moving again.
        StopCoroutine(botMoving);
        // The second assignment overwrites the first, and both give zero velocity.
        bot.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
        bot.GetComponent<Rigidbody2D>().velocity = transform.up * 0;



    }

    void BotDisappears()
    {
        elapsed += Time.deltaTime;

        // Example: destroyDuration 1 turns the lights off after 0.5 seconds and deactivates the
        // bot after 1.
        if (elapsed > destroyDuration / 2)
        {
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].enabled = false;
            }

        }
        // This repeats on every frame past the duration for as long as destroyed stays true.
        if (elapsed > destroyDuration)
        {
            bot.SetActive(false);

            if(rejuvinating)
            {
                SecurityBotRejuvinateScript.rejuvinating = true;
            }
        }
    }


    public void Triggered()
    {
        // Clearing inMotion keeps BotReappears from restarting the patrol.
        inMotion = false;
        StopCoroutine(botMoving);

        bot.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
        bot.GetComponent<Rigidbody2D>().velocity = transform.up * 0;

        if (!destroyed)
        {
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].color = triggeredColor;
            }
            
            
            // Turning off isTrigger makes the bot's box collider solid. The bot must have a
            // BoxCollider2D.
            bot.GetComponent<BoxCollider2D>().isTrigger = false;
            ManagerScript.AlarmSequence();
        }

    }


    public void BotReappears()
    {

        // Only the position is restored here; velocity was zeroed during destruction.
        bot.transform.position = originalPosition;


        botNoise.Play();
        bot.GetComponent<Collider2D>().enabled = true;
        botAnimator.SetBool("destroyed", false);


        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = true;
            lights[i].color = originalColor;

        }

        if (inMotion)
        {
            botMoving = MovingBot();
            StartCoroutine(botMoving);
        }

       elapsed = 0;

        // Re-enables every listed trigger collider for the returning bot.
        for (int i = 0; i < triggerColliders.Length; i++)
        {
            triggerColliders[i].enabled = true;
        }


    }
    /// <summary>
    /// An endless patrol: the bot moves forward for botVelocityDuration, pauses for
    /// botPauseVelocity seconds, moves back, then pauses again. verticalMotion is checked at the
    /// start of each cycle to choose the up axis instead of the right axis. Example: botVelocity 2
    /// with a duration of 3 covers about 6 units each way.
    /// </summary>
    IEnumerator MovingBot()
    {
        while (true)
        {
            if (!verticalMotion)
            {
                bot.GetComponent<Rigidbody2D>().velocity = transform.right * botVelocity;
                yield return new WaitForSeconds(botVelocityDuration);
                bot.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
                yield return new WaitForSeconds(botPauseVelocity);
                bot.GetComponent<Rigidbody2D>().velocity = transform.right * -botVelocity;

                yield return new WaitForSeconds(botVelocityDuration);
                bot.GetComponent<Rigidbody2D>().velocity = transform.right * 0;
                yield return new WaitForSeconds(botPauseVelocity);

            }

            else if (verticalMotion)
            {

                bot.GetComponent<Rigidbody2D>().velocity = transform.up * botVelocity;
                yield return new WaitForSeconds(botVelocityDuration);
                bot.GetComponent<Rigidbody2D>().velocity = transform.up * 0;
                yield return new WaitForSeconds(botPauseVelocity);
                bot.GetComponent<Rigidbody2D>().velocity = transform.up * -botVelocity;

                yield return new WaitForSeconds(botVelocityDuration);
                bot.GetComponent<Rigidbody2D>().velocity = transform.up * 0;
                yield return new WaitForSeconds(botPauseVelocity);

            }
        }
    }

}
