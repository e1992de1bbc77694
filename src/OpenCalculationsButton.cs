/*
 * MoveCalculations toggles a panel between anchored position (0, 0) and (0, panel height), tracked
 * by calculationsOut, which starts false so the first call opens it. Each opening clears either
 * the legacy or the TextMeshPro input fields, chosen by usingTMP, plus the feedback text if
 * assigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class OpenCalculationsButton : MonoBehaviour
{
	public Image calculationStation;
	public InputField[] allVariables;
	public TMP_InputField[] allVariablesTMP;
	public bool usingTMP;
	public TextMeshProUGUI feedbackText;

	private Transform oldPosition;
	private bool calculationsOut;
	private RectTransform rectT;
	private float yHeight;

	void Start ()
	{
		rectT = calculationStation.GetComponent<RectTransform>();
		// Height is read once here, so the hidden position ignores later size changes, and
		// MoveCalculations needs Start to have run.
		yHeight = rectT.rect.height;
	}
	
	void Update ()
	{
	}

	public void MoveCalculations()
	{
		if (!calculationsOut)
		{
			rectT.anchoredPosition = new Vector2(0, 0);
			calculationsOut = true;

			if (!usingTMP)
			{
				for (int i = 0; i < allVariables.Length; i++)
				{
					allVariables[i].text = string.Empty;
				}
			}
			else if (usingTMP)
			{
				for (int i = 0; i < allVariablesTMP.Length; i++)
				{
					allVariablesTMP[i].text = string.Empty;
				}
			}

			if (feedbackText != null)
			{
				feedbackText.text = string.Empty;
			}
		}
		else if (calculationsOut)
		{
			rectT.anchoredPosition = new Vector2(0, yHeight);
			calculationsOut = false;
		}
	}
}
