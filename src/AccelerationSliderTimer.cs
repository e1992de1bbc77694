/*
 * Shows a timer slider's value in seconds and passes the rounded value to an AccelerationStream as
 * its acceleration duration. The stream calls SliderInteractable when a timed run starts and when
 * it ends. While the stream is accelerating, that call locks the slider and plays a ticking clock;
 * afterwards it restores the slider and pauses the clock.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AccelerationSliderTimer : MonoBehaviour
{
    public Slider aTimerSlider;
    public TextMeshProUGUI aTimerText;
    public byte decimals = 1;
    public AudioSource tickingClock;
    public AccelerationStream aStreamScript;

    private bool sliderInteractability;
    private float tRounderValue;

    public string unit = "s";

    // Start is called before the first frame update
    void Start()
    {
        // Cached before any run so the unlock restores the scene-set interactability rather than
        // forcing true.
        sliderInteractability = aTimerSlider.interactable;

        InitialSliderStuff();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ChangeValue(float value)
    {
        aTimerText.text = value.ToString("n" + decimals) + " " + unit;
        aStreamScript.accelerationTime = Mathf.Round(value * tRounderValue) / tRounderValue;
    }

    public void SliderInteractable() {
        if (aStreamScript.isAccelerating) {
            aTimerSlider.interactable = false;
            // The guard stops repeated calls during one run from restarting the clip.
            if (!tickingClock.isPlaying) {
                tickingClock.Play();
            }
        }
        else if (!aStreamScript.isAccelerating) {
            aTimerSlider.interactable = sliderInteractability;
            tickingClock.Pause();
        }
    }

    void InitialSliderStuff() {
        if (decimals == 0)
        {
            tRounderValue = 1f;
        }
        else if (decimals == 1)
        {
            tRounderValue = 10f;
        }
        else if (decimals == 2)
        {
            tRounderValue = 100f;
        }

        aTimerSlider.onValueChanged.AddListener(ChangeValue);
        ChangeValue(aTimerSlider.value);
    }
}
