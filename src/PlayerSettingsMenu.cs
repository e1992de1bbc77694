/*
 * Player name settings panel. It shows the stored name and disables the settings button when no
 * name is stored. It enables submit only while the input has text. Submitting stores and saves the
 * name, and ResetProgress closes the pause menu before wiping progress.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerSettingsMenu : MonoBehaviour
{

    public TMP_InputField newNameInput;
    public Text currentNameText;

    public Button playerSettingsButton;
    public Button submitButton;

    public PauseMenu pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        currentNameText.text = "Current Name: " + MainMenuManager.menuManagerInstance.playerName;

        if (MainMenuManager.menuManagerInstance.playerName == string.Empty)
        {
            playerSettingsButton.interactable = false;
        }

        submitButton.interactable = false;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpDateName()
    {
        MainMenuManager.menuManagerInstance.playerName = newNameInput.text;
        currentNameText.text = "Current Name: " + newNameInput.text;
        newNameInput.text = string.Empty;

        MainMenuManager.menuManagerInstance.Save();

        // The input was just cleared, so submit is disabled until CheckForInput sees new text.
        submitButton.interactable = false;
    }

    public void CheckForInput()
    {

        if (newNameInput.text == string.Empty)
        {
            submitButton.interactable = false;
        }
        else
        {
            submitButton.interactable = true;
        }

    }

    public void ResetProgress()
    {
        // The pause state is cleared first because MainMenuManager.ResetProgress saves and loads
        // scene 0.
        pauseMenu.m_Paused = false;
        pauseMenu.MenuOff();

        MainMenuManager.menuManagerInstance.ResetProgress();
    }


}
