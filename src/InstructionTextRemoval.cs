/*
 * Shows a hint until one of three things happens: the player presses a chosen button, the player
 * touches its trigger, or another script calls DisableText. It then fades the hint out and hides
 * it. Start hides it at once when the saved checkpoint number is at or above checkPointCutOff.
 * Otherwise Update waits for disabled and then calls RemoveText every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionTextRemoval : MonoBehaviour
{
    public bool buttonTrigger;
    public string button;
    public GameObject instructions;
    public Text instructionsText;
    public bool disabled;
    Color fadedColor;
    float elapsed;
    public int checkPointCutOff = 1;
    public float fadeDuration = 2;
    public bool objectColliderDisables;

    // Use this for initialization
    void Start()
    {
        fadedColor = instructionsText.color;
        if (SpawnPlayer.spawnPlayerInstance.checkpointNumber >= checkPointCutOff)
        {
            instructions.SetActive(false);
            disabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!disabled)
        {
            // Checked only when buttonTrigger is set; button is an Input Manager button name.
            if (buttonTrigger && Input.GetButtonDown(button))
            {
                disabled = true;
            }
        }
        else if (disabled)
        {
            RemoveText();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            disabled = true;
        }
        // With objectColliderDisables set, any collider starts the fade, not only the player.
        if(objectColliderDisables)
        {
            disabled = true;
        }
    }

    void RemoveText()
    {
        // Same fade as the other hints: alpha reaches 0 after fadeDuration seconds, and the object
        // is hidden then.
        elapsed += Time.deltaTime / fadeDuration;
        fadedColor.a = Mathf.Lerp(1, 0, elapsed);
        instructionsText.color = fadedColor;
        if (elapsed >= 1)
        {
            instructions.SetActive(false);
        }
    }

    /// <summary>
    /// Lets other scripts start the fade; it takes effect on the next Update.
    /// </summary>
    public void DisableText()
    {
        disabled = true;
    }
    public void ActivateText()
    {
        instructions.SetActive(true);
    }
}
