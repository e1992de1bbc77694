/*
 * Adds up the resistor values stored in the puzzle's image names and stores the total in
 * CircuitSolver.answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResistanceAnswerOnlySeries : MonoBehaviour
{
	public CircuitSolver CircuitSolver;
	public float answer;
	public float numberOmitted;

	void Start()
	{
		
	}

	void Update()
	{
	}

	public void FindReq()
	{
		answer = 0f;
		// The last numberOmitted resistors are skipped: for 10, 15 and 20 with one omitted, the
		// answer is 25.
		for (int i = 0; i < CircuitSolver.resistors.Length - numberOmitted; i++) {
			answer += float.Parse(CircuitSolver.resistors [i].name.ToString ());
		}
		CircuitSolver.answer = answer;
	}

}
