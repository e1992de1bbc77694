/*
 * Generates a random resistor puzzle and grades the player's typed equivalent resistance.
 * SetResistance gives each resistor image a random value from resistorValues, stores that value as
 * text in the image's name and colours the image from resistorKey. It then asks the series or
 * parallel answer script to compute answer from those names. CheckAnswer parses the input and
 * calls RightAnswer or WrongAnswer. A first wrong answer locks the terminal, and a second one sets
 * secondWrongAnswer, which ResistorCollider reads when the player leaves. Solving sets
 * ResistorColliderScript.solved, so the next SetResistance call starts the door moving instead of
 * building a new puzzle.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class CircuitSolver : MonoBehaviour
{
	public ResistanceAnswerOnlySeries SeriesAnswerScript;
	public ResistanceAnswerOnlyParallel ParallelAnswerScript;
	public ResistorCollider ResistorColliderScript;
	public Image[] resistors;
	public int[] resistorValues;
	public Image[] resistorKey;
	public bool series, parallel;
	public TMP_InputField playerAnswerText;
	public TextMeshProUGUI responseText;
	public Button executeButton;
	public AudioSource accomplishmentSound;
	public AudioSource failSound;
	public AudioSource moveDoorSound;
	public float answer;
	private int resistorValue;
	/// <summary>
	/// The tolerance band is exclusive at both ends: with an answer of 6.67 and a tolerance of
	/// 0.10, any entry strictly between 6.57 and 6.77 counts as right.
	/// </summary>
	public float acceptableVariation = 0.10f;
	private bool oneWrongAnswer;
	public bool secondWrongAnswer;
	public string response;
	public bool giveAnswer = true;
	public BoxCollider2D computerCollider;

	void Start ()
	{
		// The collider comes from the ResistorCollider's object, so RightAnswer can disable it and
		// block re-entry to the terminal.
		computerCollider = ResistorColliderScript.gameObject.GetComponent < BoxCollider2D> ();
		if (ResistorColliderScript.solved == false) {
			SetResistance ();
		}
	}
	void Update ()
	{
	}

	public void CheckAnswer ()
	{
		var playerAnswer = 0f;
		// If parsing fails, playerAnswer is 0, so blank or non-numeric input is graded as 0.
		float.TryParse (playerAnswerText.text.ToString (), out playerAnswer);
		if (playerAnswer == answer) {
			RightAnswer ();
		} else if (playerAnswer > answer - acceptableVariation && playerAnswer < answer + acceptableVariation) {
			RightAnswer ();
		} else {
			WrongAnswer ();
			failSound.Play ();
		}
	}

	private void RightAnswer ()
	{
		responseText.text = "CORRECT! \n OPEN DOOR \n  SEQUENCE INITIATED \n PRESS ESC";
		executeButton.interactable = false;
		playerAnswerText.interactable = false;
		ResistorColliderScript.solved = true;
		computerCollider.enabled = false;
		accomplishmentSound.Play ();

	}

	private void WrongAnswer ()
	{
		// This flag is only set here, so it remembers the first miss across later visits to the
		// terminal.
		if (oneWrongAnswer == false) {
			oneWrongAnswer = true;
			if (giveAnswer == true) {
				responseText.text = "INCORRECT RESPONSE \n Answer : " + answer.ToString ("N2") + "\n Re-Enter Terminal \n to Try Again";
			} else
				responseText.text = response;
			executeButton.interactable = false;
			playerAnswerText.interactable = false;
		} else if (oneWrongAnswer == true) 
		{
			if (giveAnswer == true) {
				responseText.text = "INCORRECT RESPONSE \n Answer : " + answer.ToString ("N2") + "\n INTRUDER DETECTED";
			} else
				responseText.text = "INTRUDER DETECTED";
			executeButton.interactable = false;
			playerAnswerText.interactable = false;
			secondWrongAnswer = true;
		}
	}

	public void SetResistance()
	{
		responseText.text = string.Empty;
		executeButton.interactable = true;
		playerAnswerText.interactable = true;
		playerAnswerText.text = string.Empty;
		if (ResistorColliderScript.solved == true) 
		{
			ResistorColliderScript.movingDoor = true;
			ResistorColliderScript.computer.GetComponent<MeshRenderer>().enabled = false;
			moveDoorSound.Play ();
		}
		else if (ResistorColliderScript.solved == false) 
		{
			for (int i = 0; i < resistors.Length; i++) {
				// The int overload of Random.Range excludes the upper bound, so any index of
				// resistorValues can be drawn.
				resistorValue = resistorValues [UnityEngine.Random.Range (0, resistorValues.Length)];
				// The answer scripts parse these names back into numbers, so the name doubles as
				// the resistor's value.
				resistors [i].name = resistorValue.ToString ();
				// Only the values 1, 2, 4, 10, 15 and 20 map to key colours; any other value
				// leaves the image's current colour unchanged.
				if (resistorValue == 1) {
					resistors [i].color = resistorKey [0].color;
				}
				else if (resistorValue == 2) {
					resistors [i].color = resistorKey [1].color;
				}
				else if (resistorValue == 4) {
					resistors [i].color = resistorKey [2].color;
				}
				else if (resistorValue == 10) {
					resistors [i].color = resistorKey [3].color;
				}
				else if (resistorValue == 15) {
					resistors [i].color = resistorKey [4].color;
				}
				else if (resistorValue == 20) {
					resistors [i].color = resistorKey [5].color;
				} 
			}

			// Exactly one of the two flags must be set for answer to be recalculated from the new
			// names.
			if (series == true && parallel == false) {
				SeriesAnswerScript.FindReq ();
			}
			else if (series == false && parallel == true) {
				ParallelAnswerScript.FindReq ();
			}
			else if (series == true && parallel == true) {
			}
		}
	}
}
