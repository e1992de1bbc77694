/*
 * Computes the parallel equivalent of the puzzle's resistors from the values stored in their image
 * names and writes it to CircuitSolver.answer.
 */
using UnityEngine;

public class ResistanceAnswerOnlyParallel : MonoBehaviour
{
	public CircuitSolver CircuitSolver;
	public float answer;
	private float parallelInverse;
	public float numberOmitted;

	public void FindReq()
	{
		answer = 0;
		parallelInverse = 0;
		// The last numberOmitted resistors are left out: for 1, 2 and 4 with none omitted, the
		// inverse sum is 1.75, so the answer is about 0.571.
		for (int i = 0; i < CircuitSolver.resistors.Length - numberOmitted; i++) {
			parallelInverse += ( 1 / float.Parse(CircuitSolver.resistors[i].name.ToString()));
		}
		answer = 1 / parallelInverse;
		CircuitSolver.answer = answer;
	}
}
