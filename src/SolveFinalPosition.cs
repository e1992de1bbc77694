/*
 * Solves x = v·t for whichever one of the three fields is empty and writes the answer, at two
 * decimals with units, into the feedback text. Exactly one empty field solves for it, all three
 * filled reports oversolved, and two or three empty reports undersolved. Results go into private
 * fields that are overwritten on each call.
 */
using UnityEngine;
using TMPro;

public class SolveFinalPosition : MonoBehaviour
{
	public TMP_InputField xOutput;
	public TMP_InputField vOutput;
	public TMP_InputField tOutput;
	public TextMeshProUGUI feedbackText;

	private float xNumber;
	private float tNumber;
	private float vNumber;
	private string answer;

	public void FinalPositionSolver()
	{
		if (xOutput.text == string.Empty && vOutput.text != string.Empty && tOutput.text != string.Empty)
		{
			Debug.Log("x string = " + xOutput.text);
			Debug.Log("v string = " + vOutput.text);
			Debug.Log("t string = " + tOutput.text);

			// TryParse's result is ignored, so text that doesn't parse counts as 0; for example v
			// = 3 and t = 4 give 12.00 m.
			float.TryParse(vOutput.text, out vNumber);
			float.TryParse(tOutput.text, out tNumber);

			Debug.Log("v number = " + vNumber);
			Debug.Log("t number = " + tNumber);

			xNumber = vNumber * tNumber;
			
			Debug.Log("x number = " + xNumber);

			answer = xNumber.ToString("N2");

			Debug.Log("answer = " + answer);

			feedbackText.text = "The displacement = " + answer + " m.";
		}

		else if (xOutput.text != string.Empty && vOutput.text == string.Empty && tOutput.text != string.Empty)
		{
			float.TryParse(xOutput.text, out xNumber);
			float.TryParse(tOutput.text, out tNumber);
			
			// A time of 0 divides by zero, giving an infinity, or NaN when x is also 0.
			vNumber = xNumber / tNumber;
			
			answer = vNumber.ToString("N2");

			feedbackText.text = "The velocity = " + answer + " m/s.";
		}

		else if (xOutput.text != string.Empty && vOutput.text != string.Empty && tOutput.text == string.Empty)
		{
			float.TryParse(vOutput.text, out vNumber);
			float.TryParse(xOutput.text, out xNumber);

			tNumber = xNumber / vNumber;

			answer = tNumber.ToString("N2");

			feedbackText.text = "The time = " + answer + " s.";
		}

		else if (xOutput.text != string.Empty && vOutput.text != string.Empty && tOutput.text != string.Empty)
		{
			// Reached only when all three fields hold text, since each single-empty case was taken
			// above.
			feedbackText.text = "OVERSOLVED - There must be an unknown variable.";
		}

		else
		{
			feedbackText.text = "UNDERSOLVED - There can only be one unknown variable.";
		}
	}
}
