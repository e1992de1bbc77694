/*
 * Walks the player through the distance tool in three steps. Pressing distanceButton shows a
 * left-click hint. The next left click moves the hint one unit down and replaces it with a
 * right-click hint. Releasing the right button starts a fade. The booleans record which step has
 * been reached, so each hint appears only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceToolInstructions : MonoBehaviour
{
    public Text instructions;
    public Button distanceButton;
    bool buttonPressed;
    bool finalInstructions;
    Color fadedColor;
    float elapsed;
    bool removeThatText;
    public float fadeDuration = 2;

    // Use this for initialization
    void Start()
    {
        distanceButton.onClick.AddListener(TextOne);
        // Keeps the text's RGB so that the fade changes only alpha.
        fadedColor = instructions.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && buttonPressed && !finalInstructions)
        {
            TextTwo();
        }
        if (Input.GetMouseButtonUp(1) && buttonPressed && finalInstructions)
        {
            removeThatText = true;
        }
        if (removeThatText)
        {
            RemoveText();
        }
    }
    void TextOne()
    {
        if (!buttonPressed)
        {
            instructions.text = "Left Click to Set an  \n Initial Position Point";
            buttonPressed = true;
        }
    }
    void TextTwo()
    {
        instructions.text = "Right Click to Set a \n Final Position Point";
        instructions.transform.position = new Vector2(instructions.transform.position.x, instructions.transform.position.y - 1);
        finalInstructions = true;
    }
    void RemoveText()
    {
        // elapsed is normalised by fadeDuration, so alpha goes from 1 to 0 over fadeDuration
        // seconds. Lerp clamps t, so alpha stays at 0 after that.
        elapsed += Time.deltaTime / fadeDuration;
        fadedColor.a = Mathf.Lerp(1, 0, elapsed);
        instructions.color = fadedColor;
        if (elapsed >= fadeDuration)
        {
            gameObject.SetActive(false);
        }
    }
}
