/*
 * Solves x = v·t + ½·a·t² for the one empty field among x, v, t and a, writing two decimals into
 * the feedback text. For time it solves the quadratic and keeps the non-negative root. Text that
 * fails to parse counts as 0.
 */
using UnityEngine;
using TMPro;

public class SolveFinalPositionWithAcc : MonoBehaviour
{
	public TMP_InputField xOutput;
	public TMP_InputField vOutput;
	public TMP_InputField tOutput;
	public TMP_InputField aOutput;
	public TextMeshProUGUI feedbackText;

	private float xNumber;
	private float tNumber;
	private float tNumberAlt;
	private float vNumber;
	private float aNumber;
	private string answer;
	private string answerAlt;

	public void FinalPositionSolver()
	{
		if (xOutput.text == string.Empty && vOutput.text != string.Empty && tOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(vOutput.text, out vNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(aOutput.text, out aNumber);

			// Example: v = 2, t = 3 and a = 4 give 6 + 18 = 24.00 m.
			xNumber = vNumber*tNumber + 0.5f*aNumber*Mathf.Pow(tNumber, 2);
			
			answer = xNumber.ToString("N2");

			feedbackText.text = "The displacement = " + answer + " m.";
		}
		
		else if (xOutput.text != string.Empty && vOutput.text == string.Empty && tOutput.text != string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(aOutput.text, out aNumber);

			// Rearranged to v = (x − ½·a·t²)/t, so t = 0 divides by zero.
			vNumber = (xNumber - 0.5f*aNumber*Mathf.Pow(tNumber, 2)) / tNumber;

			answer = vNumber.ToString("N2");

			feedbackText.text = "The velocity = " + answer + " m/s.";
		}
		
		else if (xOutput.text != string.Empty && vOutput.text != string.Empty && tOutput.text == string.Empty && aOutput.text != string.Empty)
		{
			float.TryParse(vOutput.text, out vNumber);
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(aOutput.text, out aNumber);

			// With a = 0 the equation is linear, x = v·t, and the quadratic formula would divide
			// by a, so this path uses x/v instead.
			if (aNumber == 0)
			{
				tNumber = xNumber/vNumber;
			
				answer = tNumber.ToString("N2");
				
				feedbackText.text = "The time = " + answer + " s.";
			}
			else
			{
				// Roots of ½·a·t² + v·t − x = 0, and a negative discriminant makes both NaN.
				// Example: v = 5, a = −2 and x = 4 give √9 = 3, so t = 1 and tAlt = 4.
				tNumber = (-vNumber + Mathf.Sqrt(Mathf.Pow(vNumber, 2) + 2*aNumber*xNumber)) / aNumber;
				tNumberAlt = (-vNumber - Mathf.Sqrt(Mathf.Pow(vNumber, 2) + 2*aNumber*xNumber)) / aNumber;
			
				answer = tNumber.ToString("N2");
				answerAlt = tNumberAlt.ToString("N2");

				// Exactly one root non-negative: report it. Example: v = 0, a = 2 and x = 4 give t
				// = 2 and tAlt = −2, so 2.00 s.
				if (tNumberAlt < 0 && tNumber >= 0)
				{
					feedbackText.text = "The time = " + answer + " s.";
				}
				else if (tNumber < 0 && tNumberAlt >= 0)
				{
					feedbackText.text = "The time = " + answerAlt + " s.";
				}
				// No root, or both roots negative: no valid time.
				else if (float.IsNaN(tNumber) || tNumber < 0)
				{
					feedbackText.text = "That's impossible!!!";
				}
				else
				{
					// Reached only when both roots are non-negative, so both times are shown.
					feedbackText.text = "The time = " + answer + " s or " + answerAlt + " s";
				}
			}
		}
		
		else if (xOutput.text != string.Empty && vOutput.text != string.Empty && tOutput.text != string.Empty && aOutput.text == string.Empty)
		{
			float.TryParse(vOutput.text, out vNumber);
			float.TryParse(tOutput.text, out tNumber);
			float.TryParse(xOutput.text, out xNumber);

			// Rearranged to a = (x − v·t)/(½·t²), so t = 0 divides by zero.
			aNumber = (xNumber-vNumber*tNumber)/(0.5f*Mathf.Pow(tNumber, 2));
			
			answer = aNumber.ToString("N2");
			
			feedbackText.text = "The acceleration = " + answer + " m/s<sup>2</sup>.";
		}

		else if (xOutput.text != string.Empty && vOutput.text != string.Empty && tOutput.text != string.Empty)
		{
			// Only all four filled reaches here, as x, v and t filled with a empty was handled
			// above.
			feedbackText.text = "OVERSOLVED - There must be an unknown variable.";
		}

		else
		{
			feedbackText.text = "UNDERSOLVED - There can only be one unknown variable.";
		}
	}
}
