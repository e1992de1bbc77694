/*
 * Toggle for a velocity probe. While it is on, each left-click release that is not over UI
 * activates the VelocityChecker object at the clicked world point, sets the readout to "0 m/s" and
 * resets the probe's spin to its base rate. Turning it off restores the button color and hides the
 * probe. VelocityChecker reads this script's colors, text, decimals and buttonPressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class VelocityTool : MonoBehaviour
{
    public Button velButton;
    public GameObject velChecker;
    public TextMeshProUGUI velText;
    public Color selectedColor;

    public Color flashColor = Color.black;
    public bool buttonPressed;
    public byte decimals = 1;
    private Color oldColor;

    private VelocityChecker VelocityCheckerScript;

    private void Awake()
    {
        // Captured in Awake, before any toggle, so the unselected color is what gets restored.
        oldColor = velButton.image.color;
        VelocityCheckerScript = velChecker.GetComponent<VelocityChecker>();
    }
    // Update is called once per frame
    void Update()
    {
        if(buttonPressed)
        {
            MoveVelChecker();
        }
    }

    public void ButtonSwitch()
    {
        if(buttonPressed)
        {
            TurnOffVelocityTool();
        }
        else if(!buttonPressed)
        {
            buttonPressed = true;
            velButton.image.color = selectedColor;
        }
    }
    
    private void MoveVelChecker()
    {
        // The pointer-over-UI check stops the click that toggles the button from also placing the
        // probe.
        if(Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            velChecker.SetActive(true);
            Vector2 mousePos = Input.mousePosition;
            // Converting to Vector2 drops z, so the probe is placed at z 0.
            Vector2 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
            velChecker.transform.position = worldPos;
            velText.text = "0 m/s";
            VelocityCheckerScript.zRotation = VelocityCheckerScript.baseRotation;
        }
    }

    public void TurnOffVelocityTool()
    {
        buttonPressed = false;
        velButton.image.color = oldColor;
        velChecker.SetActive(false);
    }
}
