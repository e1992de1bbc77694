/*
 * Tests the pause menu's respawn and main-menu exits, the scene and URL loader, and the screens
 * that enter or change the player name. PauseUI has a MenuSceneLoader create the menu UI from a
 * prefab, with the SceneAndURLLoader at its root and a hidden pause canvas on a child, then finds
 * that child by name after a frame. The name tests check button states, then call Load on the menu
 * to see what was saved.
 */
using Narrate;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    /// <summary>A MenuSceneLoader making the menu UI: the loader at its root, the pause menu a child.</summary>
    static PauseMenu PauseUI()
    {
        Host.Build(() =>
        {
            Add<MenuSceneLoader>().menuUI = Host.Prefab(() =>
            {
                SceneAndURLLoader ui = Add<SceneAndURLLoader>("MenuUI");
                PausedRespawn pause = Add<PausedRespawn>("PauseMenu");
                pause.transform.SetParent(ui.transform);
                pause.gameObject.AddComponent<Canvas>().enabled = false;
                pause.pausemenu = pause.gameObject.AddComponent<PauseMenu>();
                return ui.gameObject;
            });
        });
        Host.Frame();
        return GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
    }

    [Fact]
    public void EscapePausesAndEscapeAgainResumes()
    {
        Canvas canvas = PauseUI().GetComponent<Canvas>();
        // A time scale other than 1 shows that resuming restores the previous value, 0.5, rather
        // than a fixed 1.
        Time.timeScale = 0.5f;
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(canvas.enabled);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(canvas.enabled);
    }

    [Fact]
    public void RespawnReloadsTheLevelAtTheKeptSpawnPoint()
    {
        Open(2);
        SpawnPlayer spawn = SpawnPlayer.spawnPlayerInstance;
        // The spawn point is moved first, so the player's final position reflects the kept
        // SpawnPlayer's value.
        spawn.transform.position = new Vector3(4, 1, 0);
        PauseMenu pause = PauseUI();
        pause.MenuOn();
        pause.GetComponent<PausedRespawn>().Respawn();
        // Canvas and time scale are checked at once, while the reload and the respawn count are
        // checked after the next frame.
        Assert.False(pause.GetComponent<Canvas>().enabled);
        Assert.Equal(1f, Time.timeScale);
        Host.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, spawn.numberOfRespawns);
        Assert.Equal(new Vector3(4, 1, 0), GameObject.FindWithTag("Player").transform.position);
    }

    [Fact]
    public void MainMenuDropsTheSpawnPointAndCheckpoints()
    {
        Open(2);
        // The checkpoint survives loads through DontDestroyOnLoad, so its being gone after the
        // load comes from the main-menu exit.
        GameObject checkpoint = new GameObject("CP") { tag = "CheckPoint" };
        Object.DontDestroyOnLoad(checkpoint);
        PauseMenu pause = PauseUI();
        pause.MenuOn();
        pause.GetComponent<PausedRespawn>().LoadMainMenu();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Destroyed Unity objects compare equal to null, which is why these checks use == instead
        // of Assert.Null.
        Assert.True(SpawnPlayer.spawnPlayerInstance == null);
        Assert.True(checkpoint == null);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLoaderClosesTheMenuForASceneAndOpensAddresses()
    {
        Open(0);
        PauseMenu pause = PauseUI();
        pause.MenuOn();
        SceneAndURLLoader loader = GameObject.Find("MenuUI(Clone)").GetComponent<SceneAndURLLoader>();
        // The host records the last address passed on, which the test reads back.
        loader.LoadURL("https://example.org");
        Assert.Equal("https://example.org", Host.LastOpenedURL);
        loader.SceneLoad("Level1");
        // The pause canvas closes as soon as SceneLoad is called, and the active scene changes
        // only after a frame.
        Assert.False(pause.GetComponent<Canvas>().enabled);
        Host.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ANameEnablesContinueAndIsSaved()
    {
        MainMenuManager menu = Add<MainMenuManager>();
        GetPlayerName name = Add<GetPlayerName>();
        name.thisInputField = name.gameObject.AddComponent<TMP_InputField>();
        name.continueButton = name.gameObject.AddComponent<Button>();
        name.NarrationManagerScript = Add<NarrationManager>();
        name.thisInputField.text = "Ada";
        name.UpdatePlayerName();
        Assert.True(name.continueButton.interactable);
        Assert.Equal("Ada", name.NarrationManagerScript.playerName);
        // Clearing the field disables Continue again, yet the later Load still returns Ada, so an
        // empty name is not expected to overwrite the save.
        name.thisInputField.text = "";
        name.UpdatePlayerName();
        Assert.False(name.continueButton.interactable);
        menu.playerName = null;
        menu.Load();
        Assert.Equal("Ada", menu.playerName);
    }

    [Fact]
    public void SettingsSaveANewNameAndSubmitWaitsForInput()
    {
        PlayerSettingsMenu settings = null;
        Host.Build(() =>
        {
            // An empty stored name is expected to leave the player settings button
            // non-interactable after the first frame.
            Add<MainMenuManager>().playerName = "";
            settings = Add<PlayerSettingsMenu>();
            settings.newNameInput = settings.gameObject.AddComponent<TMP_InputField>();
            settings.currentNameText = settings.gameObject.AddComponent<Text>();
            settings.playerSettingsButton = Add<Button>();
            settings.submitButton = settings.gameObject.AddComponent<Button>();
        });
        Host.Frame();
        Assert.False(settings.playerSettingsButton.interactable);
        settings.newNameInput.text = "Bob";
        settings.CheckForInput();
        Assert.True(settings.submitButton.interactable);
        settings.newNameInput.text = "";
        settings.CheckForInput();
        Assert.False(settings.submitButton.interactable);

        settings.newNameInput.text = "Bob";
        settings.CheckForInput();
        // UpDateName is expected to disable submit, show the new name, clear the field and save,
        // which the Load after blanking the name confirms.
        settings.UpDateName();
        Assert.False(settings.submitButton.interactable);
        Assert.Equal("Current Name: Bob", settings.currentNameText.text);
        Assert.Equal("", settings.newNameInput.text);
        MainMenuManager.menuManagerInstance.playerName = "";
        MainMenuManager.menuManagerInstance.Load();
        Assert.Equal("Bob", MainMenuManager.menuManagerInstance.playerName);
    }
}
