/*
 * Mirrors a UI slider into the acceleration of an AccelerationStream and turns a set of arrow
 * sprites to match the value's sign and the stream's axis. Start registers ChangeValue as the
 * slider listener and then calls it once with the current value. That first call makes the text,
 * the stream's acceleration and the sprites agree before any user input, and each later slider
 * move repeats the same path.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AccelerationSlider : MonoBehaviour
{
    public Slider aSlider;
    public TextMeshProUGUI aText;
    public byte decimals;
    public GameObject[] accelerationSprites;
    public AccelerationStream accelerationStreamScript;

    /// <summary>
    /// Rounding multiplier for `decimals` places, set only when decimals is 0, 1 or 2.
    /// </summary>
    private float aRounderValue;

    public string unit = "m/s<sup>2</sup>";

    // Start is called before the first frame update
    void Start()
    {
        InitialSliderStuff();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ChangeValue(float value)
    {
        aText.text = value.ToString("n" + decimals) + " " + unit;
        // With decimals 1 the multiplier is 10, so 2.37 becomes Round(23.7) / 10 = 2.4, matching
        // the "n1" text shown above.
        accelerationStreamScript.acceleration = Mathf.Round(value * aRounderValue) / aRounderValue;
        float accel = accelerationStreamScript.acceleration;
        // The branches read the rounded value, so a slider value that rounds to zero takes the
        // zero branch.
        if (accel > 0 && !accelerationStreamScript.vertical) {
            for (int i = 0; i < accelerationSprites.Length; i++) {
                accelerationSprites[i].transform.localEulerAngles = new Vector3 (0, 0, -90);
            }
        }
        else if (accel < 0 && !accelerationStreamScript.vertical) {
            for (int i = 0; i < accelerationSprites.Length; i++) {
                accelerationSprites[i].transform.localEulerAngles = new Vector3 (0, 0, 90);
            }
        }
        else if (accel > 0 && accelerationStreamScript.vertical) {
            for (int i = 0; i < accelerationSprites.Length; i++) {
                accelerationSprites[i].transform.localEulerAngles = new Vector3 (0, 0, 0);
            }
        }
        else if (accel < 0 && accelerationStreamScript.vertical) {
            for (int i = 0; i < accelerationSprites.Length; i++) {
                accelerationSprites[i].transform.localEulerAngles = new Vector3 (0, 0, 180);
            }
        }
        else if (accel == 0) {
            for (int i = 0; i < accelerationSprites.Length; i++) {
                // Zero acceleration uses a 90-degree Y rotation, unlike the Z-only angles of the
                // four signed cases.
                accelerationSprites[i].transform.localEulerAngles = new Vector3 (0, 90, 90);
            }
        }
    }

    void InitialSliderStuff() {
        if (decimals == 0)
        {
            aRounderValue = 1f;
        }
        else if (decimals == 1)
        {
            aRounderValue = 10f;
        }
        else if (decimals == 2)
        {
            aRounderValue = 100f;
        }

        // The listener only fires on later changes, so the manual call covers the starting value.
        aSlider.onValueChanged.AddListener(ChangeValue);
        ChangeValue(aSlider.value);
    }
}
