/*
 * Checks that the main menu's progress survives a save and a fresh start of the host, and that a
 * reset wipes it. It also checks that a save file holding another serialized type makes building
 * the menu throw, and that SaveData writes and reads its own file inside the data folder.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ProgressSavedLoadsIntoAFreshMenuAndResetClearsIt()
    {
        Open(0);
        MainMenuManager menu = MainMenuManager.menuManagerInstance;
        menu.playerName = "Ada";
        menu.lastLevelPlayed = 2;
        menu.levelScore[2] = 3f;
        menu.Save();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "playerInfo.dat")));

        // The folder is read before the reset and set again after it, so the second menu reads
        // from the folder the first one wrote to.
        string folder = Host.PersistentDataPath;
        Host.Reset();
        Host.PersistentDataPath = folder;
        Open(0);
        MainMenuManager loaded = MainMenuManager.menuManagerInstance;
        Assert.NotSame(menu, loaded);
        Assert.Equal("Ada", loaded.playerName);
        Assert.Equal(2, loaded.lastLevelPlayed);
        Assert.Equal(3f, loaded.levelScore[2]);

        // The reset starts from build index 1. The asserts expect it to return to index 0, zero
        // the stored score, set lastLevelPlayed to 1, empty the name and leave a new menu
        // instance.
        SceneManager.LoadScene(1);
        Host.Frame();
        loaded.ResetProgress();
        Host.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0f, loaded.levelScore[2]);
        Assert.Equal(1, MainMenuManager.menuManagerInstance.lastLevelPlayed);
        Assert.Equal(string.Empty, MainMenuManager.menuManagerInstance.playerName);
        Assert.NotSame(loaded, MainMenuManager.menuManagerInstance);
    }

    [Fact]
    public void AFileHoldingAnotherTypeIsRefused()
    {
        using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "playerInfo.dat")))
        {
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 3 });
        }
        Assert.Throws<SerializationException>(() => Host.Build(() => Add<MainMenuManager>().levelScore = new float[3]));
    }

    [Fact]
    public void SaveDataKeepsItsFileInsideTheDataFolder()
    {
        SaveData save = Add<SaveData>();
        save.playerName = "Ada";
        save.lastLevelPlayed = 4;
        save.Save();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Saves")));

        SaveData other = Add<SaveData>();
        other.Load();
        Assert.Equal("Ada", other.playerName);
        Assert.Equal(4, other.lastLevelPlayed);
    }
}
