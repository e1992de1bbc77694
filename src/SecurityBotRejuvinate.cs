/*
 * While rejuvinating is set, counts up each frame. After rejuvinationTime seconds it reactivates
 * the bot, clears its destroyed flag, calls BotReappears and resets its own timer.
 */
using UnityEngine;

public class SecurityBotRejuvinate : MonoBehaviour {

    public SecurityBot SecurityBotScript;
    public float rejuvinationTime = 5f;
    public float elapsedTme;
    public bool rejuvinating;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (rejuvinating)
        {
            RejuvinateBot();
        }
	}

    public void RejuvinateBot()
    {
        elapsedTme += Time.deltaTime;

        if (elapsedTme >= rejuvinationTime)
        {
            // The bot is activated before BotReappears works on its animator and colliders.
            SecurityBotScript.bot.SetActive(true);
            SecurityBotScript.destroyed = false;
            rejuvinating = false;
            SecurityBotScript.BotReappears();
            elapsedTme = 0;

        }






    }


}
