/*
 * Solves vf = vi + a·t for the one empty field among final velocity, initial velocity, time and
 * acceleration, writing it to two decimals with units into the feedback text. All four filled
 * reports oversolved, and two or more empty report undersolved. Text that fails to parse counts as
 * 0 because TryParse's result is ignored.
 */
using UnityEngine;
using TMPro;

public class SolveFinalVelocity : MonoBehaviour
{
	public TMP_InputField vfOutput;
	public TMP_InputField viOutput;
	public TMP_InputField tOutput;
	public TMP_InputField aOutput;
	public TextMeshProUGUI feedbackText;

	private float vfNumber;
	private float viNumber;
	private float aNumber;
	private float tNumber;
	private string answer;

	public void FinalVelocitySolver()
	{
		if (vfOutput.text == string.Empty && viOutput.text != string.Empty && tOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(viOutput.text, out viNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(aOutput.text, out aNumber);

			// Example: vi = 2, a = 3 and t = 4 give 2 + 12 = 14.00 m/s.
			vfNumber = viNumber + aNumber * tNumber;

			answer = vfNumber.ToString("N2");

			feedbackText.text = "The final velocity = " + answer + " m/s.";
		}

		else if (vfOutput.text != string.Empty && viOutput.text == string.Empty && tOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(vfOutput.text, out vfNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(aOutput.text, out aNumber);
			
			// Example: vf = 14, a = 3 and t = 4 give vi = 2.00 m/s.
			viNumber = vfNumber - aNumber * tNumber;
			
			answer = viNumber.ToString("N2");
			
			feedbackText.text = "The initial velocity = " + answer + " m/s.";
		}

		else if (vfOutput.text != string.Empty && viOutput.text != string.Empty && tOutput.text == string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(vfOutput.text, out vfNumber);
			float.TryParse(viOutput.text, out viNumber);
			float.TryParse(aOutput.text, out aNumber);
			
			// Dividing by a: with a = 0 the result is an infinity, or NaN when vf equals vi.
			tNumber = (vfNumber - viNumber) / aNumber;
			
			answer = tNumber.ToString("N2");
			
			feedbackText.text = "The time accelerating = " + answer + " s.";
		}
		
		else if (vfOutput.text != string.Empty && viOutput.text != string.Empty && tOutput.text != string.Empty && aOutput.text == string.Empty)
		{
			float.TryParse(vfOutput.text, out vfNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(viOutput.text, out viNumber);
			
			// Example: vf = 14, vi = 2 and t = 4 give 3.00; t = 0 gives an infinity or NaN.
			aNumber = (vfNumber - viNumber) / tNumber;
			
			answer = aNumber.ToString("N2");
			
			// The sup tags are TextMeshPro rich text, rendering the 2 as a superscript.
			feedbackText.text = "The acceleration = " + answer + " m/s<sup>2</sup>.";
		}

		else if (vfOutput.text != string.Empty && viOutput.text != string.Empty && tOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			feedbackText.text = "OVERSOLVED - There must be an unknown variable.";
		}
		
		else
		{
			feedbackText.text = "UNDERSOLVED - There can only be one unknown variable.";
		}
	}
}
