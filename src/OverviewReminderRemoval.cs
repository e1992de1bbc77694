/*
 * Shows the overview reminder until Z has been pressed three times. It hides the reminder at once
 * if the saved checkpoint is at or beyond checkPointCutOff. After the third press, Update calls
 * RemoveText each frame to fade the reminder and hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverviewReminderRemoval : MonoBehaviour
{
    public GameObject instructions;
    public Text instructionsText;
    bool disabled;
    int pressedCount;
    Color fadedColor;
    float elapsed;
    public int checkPointCutOff = 1;
    public float fadeDuration = 2;
    // Use this for initialization
    void Start()
    {
        // Keeps the text's RGB; the fade rewrites only alpha, starting from 1.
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
            if (Input.GetKeyDown(KeyCode.Z))
            {
                // Presses are counted only while the reminder is still showing.
                pressedCount += 1;
                if (pressedCount >= 3)
                {
                    disabled = true;
                }
            }
        }
        else if (disabled)
        {
            RemoveText();
        }
    }

    void RemoveText()
    {
        // Alpha reaches 0 after fadeDuration seconds, and the object is hidden then.
        elapsed += Time.deltaTime / fadeDuration;
        fadedColor.a = Mathf.Lerp(1, 0, elapsed);
        instructionsText.color = fadedColor;
        if (elapsed >= 1)
        {
            instructions.SetActive(false);
        }
    }
}
