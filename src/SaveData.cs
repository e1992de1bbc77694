using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class SaveData : MonoBehaviour
{

    public int lastLevelPlayed;
    public string playerName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void Save() {

        BinaryFormatter bf = new BinaryFormatter();
        // The file holds no levelScore values, and PlayerData's default array is written.
        FileStream file = File.Create(Application.persistentDataPath + "/Saves");

        PlayerData data = new PlayerData();
        data.lastLevelPlayed = lastLevelPlayed;
        data.playerName = playerName;

        bf.Serialize(file, data);
        file.Close();
    }

    public void Load() {


        if (File.Exists(Application.persistentDataPath + "/Saves")) {


            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerDataBinder();
            using FileStream file = File.Open(Application.persistentDataPath + "/Saves", FileMode.Open);

             PlayerData data = (PlayerData)bf.Deserialize(file);
            file.Close();

            lastLevelPlayed = data.lastLevelPlayed;
            playerName = data.playerName;

        }

    }



}
