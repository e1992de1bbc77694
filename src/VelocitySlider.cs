/*
 * Binds a speed slider to VelocityShooter.velocity: it writes the value rounded to decimals places
 * and shows the raw value. It also sets the shooter's afterburner and glow particle start speed to
 * the raw value, so the effect follows the slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class VelocitySlider : MonoBehaviour
{
    public Slider vSlider;
    public TextMeshProUGUI vText;

    public string unit = "m/s";
    public byte decimals;
    public VelocityShooter vShooter;
    private float vRounderValue;

    // Start is called before the first frame update
    void Start()
    {
        InitialSliderStuff();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        vSlider.onValueChanged.AddListener(delegate { ChangeValue(vSlider.value); });
        ChangeValue(vSlider.value);
    }
    private void ChangeValue(float value)
    {
        vText.text = value.ToString("n" + decimals) + " " + unit;
        // With the default decimals of 0, the factor is 1, so 4.6 becomes a launch speed of 5.
        vShooter.velocity = Mathf.Round(value * vRounderValue) / vRounderValue;
        ParticleSystem.MainModule afterburnerMain = vShooter.afterburner.main;
        ParticleSystem.MainModule glowMain = vShooter.glow.main;
        // The particles use the unrounded value, so they can differ slightly from the launch
        // speed.
        glowMain.startSpeed = value;
        afterburnerMain.startSpeed = value;
    }
    private void InitialSliderStuff()
    {
        if(decimals == 0)
        {
            vRounderValue = 1;
        }
        else if (decimals == 1)
        {
            vRounderValue = 10;
        }
        else if (decimals == 2)
        {
            vRounderValue = 100;
        }
        vSlider.onValueChanged.AddListener(delegate { ChangeValue(vSlider.value); });
        ChangeValue(vSlider.value);
    }
}
