/*
 * Solves vf² = vi² + 2·a·x for the one empty field among final velocity, initial velocity,
 * acceleration and displacement, writing two-decimal results into the feedback text. The velocity
 * cases take a square root and report plus or minus, because the sign can't be recovered from a
 * square. Text that fails to parse counts as 0.
 */
using UnityEngine;

public class SolveFinalVelocityAlt : MonoBehaviour
{
	public TMPro.TMP_InputField vfOutput;
	public TMPro.TMP_InputField viOutput;
	public TMPro.TMP_InputField aOutput;
	public TMPro.TMP_InputField xOutput;
	public TMPro.TextMeshProUGUI feedbackText;
	
	private float vfNumber;
	private float viNumber;
	private float aNumber;
	private float xNumber;
	private string answer;

	public void AltFinalVelocitySolver()
	{
		if (vfOutput.text == string.Empty && viOutput.text != string.Empty && xOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(viOutput.text, out viNumber);
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(aOutput.text, out aNumber);

			// Example: vi = 3, a = 2 and x = 4 give √(9 + 16) = 5.00; a negative radicand makes
			// Mathf.Sqrt return NaN.
			vfNumber = Mathf.Sqrt(Mathf.Pow(viNumber, 2) + 2*aNumber*xNumber);
			
			answer = vfNumber.ToString("N2");

			// A root is either non-negative or NaN, and NaN fails >= 0, so exactly one of these
			// two branches runs.
			if (vfNumber >= 0)
			{
				feedbackText.text = "The final velocity = + or - " + answer + " m/s.";
			}
			else if (float.IsNaN(vfNumber))
			{
				feedbackText.text = "That's impossible!!!";
			}
		}
		
		else if (vfOutput.text != string.Empty && viOutput.text == string.Empty && xOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(vfOutput.text, out vfNumber);
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(aOutput.text, out aNumber);
			
			// Rearranged to vi = √(vf² − 2·a·x); for example vf = 5, a = 2 and x = 4 give 3.00.
			viNumber = Mathf.Sqrt(Mathf.Pow(vfNumber, 2) - 2*aNumber*xNumber);
			
			answer = viNumber.ToString("N2");
			
			if (viNumber >= 0)
			{
				feedbackText.text = "The initial velocity = + or - " + answer + " m/s.";
			}
			else if (float.IsNaN(viNumber))
			{
				feedbackText.text = "That's impossible!!!";
			}
		}
		
		else if (vfOutput.text != string.Empty && viOutput.text != string.Empty && xOutput.text == string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(viOutput.text, out viNumber);
			float.TryParse(vfOutput.text, out vfNumber);
			float.TryParse(aOutput.text, out aNumber);
			
			// Rearranged to x = (vf² − vi²)/(2·a), so a = 0 divides by zero.
			xNumber = (Mathf.Pow(vfNumber, 2)-Mathf.Pow(viNumber, 2)) / (2*aNumber);
			
			answer = xNumber.ToString("N2");
			
			feedbackText.text = "The displacement = " + answer + " m.";
		}
		
		else if (vfOutput.text != string.Empty && viOutput.text != string.Empty && xOutput.text != string.Empty && aOutput.text == string.Empty)
		{
			float.TryParse(viOutput.text, out viNumber);
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(vfOutput.text, out vfNumber);
			
			// Example: vf = 5, vi = 3 and x = 4 give (25 − 9)/8 = 2.00.
			aNumber = (Mathf.Pow(vfNumber, 2)-Mathf.Pow(viNumber, 2)) / (2*xNumber);
			
			answer = aNumber.ToString("N2");
			
			feedbackText.text = "The acceleration = " + answer + " m/s<sup>2</sup>.";
		}

		else if (xOutput.text != string.Empty && vfOutput.text != string.Empty && viOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			feedbackText.text = "OVERSOLVED - There must be an unknown variable.";
		}

		else
		{
			feedbackText.text = "UNDERSOLVED - There can only be one unknown variable.";
		}
	}
}
