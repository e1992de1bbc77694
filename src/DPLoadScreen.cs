using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This is a persistent singleton that shows the load-screen scene and then loads the level, after a
/// key press or click when asked to wait. LoadID tells the load screen which help to show.
/// </summary>
public class DPLoadScreen : MonoBehaviour
{
    static DPLoadScreen instance;

    public int LoadID;

    string levelToLoad;
    bool waitForInput;

    public static DPLoadScreen Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("DPLoadScreen").AddComponent<DPLoadScreen>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadLevel(string levelName, int loadID, bool waitForInput, string loadScreenName)
    {
        LoadID = loadID;
        levelToLoad = levelName;
        this.waitForInput = waitForInput;
        SceneManager.LoadScene(loadScreenName);
        StartCoroutine(LoadAfterScreen());
    }

    IEnumerator LoadAfterScreen()
    {
        // The load screen comes in at the next frame.
        yield return null;
        while (waitForInput && !Input.anyKeyDown)
        {
            yield return null;
        }
        SceneManager.LoadScene(levelToLoad);
    }
}
