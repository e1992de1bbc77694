/*
 * Persistent singleton holding player progress: last level, name, and a score per build index. The
 * first instance loads the binary save from persistentDataPath. Save rewrites that file through
 * PlayerData, and PlayerDataBinder limits what Load will deserialize. ResetProgress zeroes
 * everything, saves, and reloads the menu scene.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{

    public static MainMenuManager menuManagerInstance;

    public int lastLevelPlayed;
    public string playerName;

    public float[] levelScore;

    public bool firstLoadOfSession = true;

    void Awake()
    {

        // Called before the duplicate check; a later duplicate is destroyed just below.
        DontDestroyOnLoad(this);

        if (menuManagerInstance == null)
        {
            menuManagerInstance = this;

            Load();
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    public void Save()
    {

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");

        PlayerData data = new PlayerData();
        data.lastLevelPlayed = lastLevelPlayed;
        data.playerName = playerName;       

        // Runs to the build's scene count, so levelScore must be at least that long. PlayerData's
        // array is sized to the same count.
        for(int i = 0;i < SceneManager.sceneCountInBuildSettings; i++)
        {
            data.levelScore[i] = levelScore[i];
        }
        
        bf.Serialize(file, data);
        file.Close();
    }

    

    public void Load()
    {


        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {


            BinaryFormatter bf = new BinaryFormatter();
            // Any type name other than PlayerData makes the binder throw SerializationException.
            // Nothing here catches it, so the exception leaves Load and Awake.
            bf.Binder = new PlayerDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);

            PlayerData data = (PlayerData)bf.Deserialize(file);
            playerName = data.playerName;
            lastLevelPlayed = data.lastLevelPlayed;

            // Copies as many entries as the file holds, so levelScore must be at least as long as
            // the saved array.
            for (int i = 0; i < data.levelScore.GetLength(0); i++)
            {
                levelScore[i] = data.levelScore[i];
            }

            file.Close();



        }
        else
        {
            Debug.Log("File doesn't exist");
        }

    }

    public void ResetProgress()
    {
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            levelScore[i] = 0f;
        }

        lastLevelPlayed = 1;

        playerName = string.Empty;
      

        Save();

        SceneManager.LoadScene(0);


        // Unity treats a destroyed object as null. The menu scene's own MainMenuManager therefore
        // becomes the instance and loads the freshly reset file.
        Destroy(this.gameObject);
    }
}

[System.Serializable]
class PlayerData
{
    public int lastLevelPlayed;
    public string playerName;

    /// <summary>
    /// Sized from the build settings when constructed; Save fills it using the same count.
    /// </summary>
    public float[] levelScore = new float[SceneManager.sceneCountInBuildSettings];

  

}

/// <summary>
/// Allows only PlayerData through deserialization; any other type name is rejected with an
/// exception.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(PlayerData).FullName)
        {
            return typeof(PlayerData);
        }

        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}
