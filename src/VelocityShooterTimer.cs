/*
 * Binds a time slider to VelocityShooter.velocityTime: it shows the raw value and writes that
 * value rounded to decimals places. SliderInteractable locks the slider and plays a ticking sound
 * while the shooter reports a flight. Otherwise it restores the slider's original interactable
 * state and pauses the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class VelocityShooterTimer : MonoBehaviour
{
    public Slider vTimerSlider;
    public TextMeshProUGUI vTimerText;
    public AudioSource tickingClock;
    public VelocityShooter vShooter;
    private bool sliderInteractability;
    private float tRounderValue;

    public string unit = "s";
    public byte decimals = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once at Start, so the slider's initial setting is what gets restored after each
        // flight.
        sliderInteractability = vTimerSlider.interactable;
        InitialSliderStuff();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ChangeValue(float value)
    {
        vTimerText.text = value.ToString("n" + decimals) + " " + unit;
        // With decimals 1, a slider value of 2.46 sets velocityTime to 2.5.
        vShooter.velocityTime = Mathf.Round(value * tRounderValue) / tRounderValue;
    }

    public void SliderInteractable()
    {
        if (vShooter.isFlying == true)
        {
            vTimerSlider.interactable = false;
            if(tickingClock.isPlaying == false)
            {
                tickingClock.Play();
            }
        }
        else if (vShooter.isFlying == false)
        {
            vTimerSlider.interactable = sliderInteractability;
            tickingClock.Pause();
        }
    }
    private void InitialSliderStuff()
    {
        if (decimals == 0)
        {
            tRounderValue = 1;
        }
        else if (decimals == 1)
        {
            tRounderValue = 10;
        }
        else if (decimals == 2)
        {
            tRounderValue = 100;
        }
        // The listener ignores its argument and reads the slider's current value instead.
        vTimerSlider.onValueChanged.AddListener(delegate { ChangeValue(vTimerSlider.value); });
        ChangeValue(vTimerSlider.value);
    }
}
