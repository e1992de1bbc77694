/*
 * Shows a variable's description in the feedback text on pointer enter, clears it on exit, and
 * empties the field when selected.
 */
using UnityEngine;
using TMPro;

public class HoverVariableHint : MonoBehaviour
{
	public TextMeshProUGUI feedbackText;
	public TMP_InputField thisField;
	public string variableDescription;

	public void PointerEnter()
	{
		feedbackText.text = variableDescription;
	}

	public void PointerExit()
	{
		feedbackText.text = string.Empty;
	}

	public void Selection()
	{
		thisField.text = string.Empty;
	}
}
