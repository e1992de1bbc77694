using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces the instruction text with the two second-step lines.
/// </summary>
public class ChangeInstructions : MonoBehaviour
{
    public Text instructions;

    public string secondInstructionsL1;
    public string secondInstructionsL2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeText()
    {
        instructions.text = secondInstructionsL1 + "\n" + secondInstructionsL2;
    }
}
