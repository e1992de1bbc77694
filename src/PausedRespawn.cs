/*
 * Holds the pause-menu actions. Respawn unpauses and reloads the current scene by name.
 * LoadMainMenu also destroys the SliderSaver, the SpawnPlayer object and every object tagged
 * CheckPoint found at Start, then loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PausedRespawn : MonoBehaviour
{
    public PauseMenu pausemenu;
    

    GameObject[] checkpoints;
    // Use this for initialization
    void Start()
    {
        checkpoints = GameObject.FindGameObjectsWithTag("CheckPoint");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Respawn()
    {
        pausemenu.m_Paused = false;
        pausemenu.MenuOff();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void LoadMainMenu()
    {
        if(SliderSaver.sliderSaverInstance != null)
        {
            // SliderSaver calls DontDestroyOnLoad on itself, so otherwise it would outlive the
            // scene change.
            Destroy(SliderSaver.sliderSaverInstance.gameObject);
        }
        Destroy(SpawnPlayer.spawnPlayerInstance.gameObject);
        for (int i = 0; i < checkpoints.Length; i++)
        {
            Destroy(checkpoints[i].gameObject);
        }

        pausemenu.m_Paused = false;
        pausemenu.MenuOff();
        SceneManager.LoadScene(0);
    }
}
