/*
 * Shows a slider's current value in a text label, using a set number of decimals and a unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MassSlider : MonoBehaviour {

	public Slider mSlider;                 
	public Text mText;                      
	public string unit = "m";               
	public byte decimals = 1;               

	void Start () {

	}

	void Update () {

	}

	/// <summary>
	/// The value is written once right away, so the label is correct before the slider first
	/// changes.
	/// </summary>
	void OnEnable () {
		mSlider.onValueChanged.AddListener(ChangeValue);
		ChangeValue(mSlider.value);
	}

	void ChangeValue (float value) {
		// The format string becomes "n1" when decimals is 1, so a value of 3.14159 shows as "3.1
		// m".
		mText.text = value.ToString("n" + decimals) + " " + unit;
	}
}
