/*
 * UpdatePlayerName enables the continue button only while the input field has text. It then copies
 * that name to the narration manager and the main menu manager and calls its Save.
 */
using UnityEngine;
using TMPro;

public class GetPlayerName : MonoBehaviour
{
	public TMP_InputField thisInputField;
	public UnityEngine.UI.Button continueButton;
	public Narrate.NarrationManager NarrationManagerScript;

	void Awake ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void UpdatePlayerName()
	{
		if (thisInputField.text != string.Empty)
		{
			continueButton.interactable = true;
			NarrationManagerScript.playerName = thisInputField.text;

			MainMenuManager.menuManagerInstance.playerName = thisInputField.text;
			MainMenuManager.menuManagerInstance.Save();
		}
		else
		{
			continueButton.interactable = false;
		}
	}
}
