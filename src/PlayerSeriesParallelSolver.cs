/*
 * Works as a calculator for resistor values the player types in. It shows the series sum and the
 * parallel equivalent in their text labels, and ClearValues empties all inputs and both labels.
 */
using UnityEngine;
using TMPro;

public class PlayerSeriesParallelSolver : MonoBehaviour
{
	public TMP_InputField[] seriesResistorInputs;
	public TextMeshProUGUI sumReqText;
	public TMP_InputField[] parallelResistorInputs;
	public TextMeshProUGUI parReqText;
	private float seriesReq;
	private float seriesValue;
	private float parallelValue;
	private float parallelInverse;
	private float parallelReq;


	void Start()
	{
	}
	void Update()
	{
	}
	public void SolveSeriesReq()
	{
		seriesReq = 0f;
		for (int i = 0; i < seriesResistorInputs.Length; i++)
		{
			// A failed parse sets seriesValue to 0, so blank or invalid boxes add nothing to the
			// sum.
			float.TryParse (seriesResistorInputs[i].text, out seriesValue);
			seriesReq += seriesValue;
		}

		sumReqText.text = seriesReq + " Ohms";
	}
	public void SolveParallelReq()
	{
		parallelReq = 0f;
		parallelInverse = 0f;
		for (int i = 0; i < parallelResistorInputs.Length; i++) {
			// Blank boxes are skipped, but non-empty text that fails to parse becomes 0 and takes
			// the zero branch.
			if (parallelResistorInputs [i].text != string.Empty) {
				float.TryParse (parallelResistorInputs [i].text, out parallelValue);
				if (parallelValue != 0) {
					parallelInverse += (1 / parallelValue);
				} else if (parallelValue == 0) {
					// A zero resistor shorts the parallel group, so the totals reset and setting i
					// past the end stops the loop, which leaves the displayed result at 0.00.
					parallelInverse = 0f;
					parallelReq = 0f;
					i = parallelResistorInputs.Length;
				}
			}
		}
		if (parallelInverse != 0) {
			// For inputs of 2 and 4, the inverse sum is 0.75, so the equivalent is 1.33 Ohms.
			parallelReq = 1 / parallelInverse;
		}
		parReqText.text = parallelReq.ToString ("N2") + " Ohms";
	}
	public void ClearValues() 
	{
		seriesReq = 0f;
		parallelReq = 0f;
		for (int i = 0; i < seriesResistorInputs.Length; i++)
		{
			seriesResistorInputs [i].text = string.Empty;
		}
		sumReqText.text = string.Empty;
		for (int i = 0; i < parallelResistorInputs.Length; i++)
		{
			parallelResistorInputs [i].text = string.Empty;
		}
		parReqText.text = string.Empty;
	}
}
