/*
 * Ends a level. On start it records the level's saved score. When the player enters while no alarm
 * is active, it runs once: it plays sound and fireworks, turns respawns into a star score and
 * saves it. It then opens the door after 0.25 s and, after nextLevelPause more seconds, returns to
 * scene 0. Before loading, it destroys the objects that persist across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndPoint : MonoBehaviour
{
    public GameObject door;
    public Sprite doorOpen;

    public ParticleSystem fireworks1;
    public ParticleSystem fireworks2;
    public AudioSource endLevelSound;

    public float nextLevelPause = 2f;
    public bool forceThreeStars;

    GameObject spawnPoint;
    Manager manager;
    float levelScore;
    GameObject[] checkpoints;
    bool levelComplete;

    /// <summary>
    /// Read once in Start, so a new score is compared with the best score from before this attempt.
    /// </summary>
    float previousScore;

    // Start is called before the first frame update
    void Start()
    {

        spawnPoint = SpawnPlayer.spawnPlayerInstance.gameObject;

        fireworks1.Stop();
        fireworks2.Stop();

        // Scores are indexed by build index, so levelScore must cover every scene in the build.
        previousScore = MainMenuManager.menuManagerInstance.levelScore[SceneManager.GetActiveScene().buildIndex];
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            manager = other.GetComponent<Manager>();

            if (manager.alarmTriggered == false && levelComplete == false)
            {
                Time.timeScale = 1f;

                // Set before anything else so that further trigger entries during the exit
                // sequence do nothing.
                levelComplete = true;

                endLevelSound.Play();

                fireworks1.Play();
                fireworks2.Play();

                // The coroutine's first wait means CalculateScore and Save run before the door
                // sprite changes.
                StartCoroutine(NewLevelSequence());

                CalculateScore();

            }

        }

    }

    IEnumerator NewLevelSequence()
    {
        yield return new WaitForSeconds(0.25f);

        door.GetComponent<SpriteRenderer>().sprite = doorOpen;

        yield return new WaitForSeconds(nextLevelPause);

        NextLevel();


    }

    /// <summary>
    /// SpawnPlayer and SliderSaver survive scene loads. Without destroying them, the next level's
    /// SpawnPlayer would find the old instance and destroy itself.
    /// </summary>
    public void NextLevel()
    {

        if (SliderSaver.sliderSaverInstance != null)
        {
            Destroy(SliderSaver.sliderSaverInstance.gameObject);
        }

        Destroy(spawnPoint);

        checkpoints = GameObject.FindGameObjectsWithTag("CheckPoint");
        for (int i = 0; i < checkpoints.Length; i++)
        {
            Destroy(checkpoints[i].gameObject);
        }

        SceneManager.LoadScene(0);

    }

    void CalculateScore()
    {

        int numberOfRestarts = SpawnPlayer.spawnPlayerInstance.numberOfRespawns;

        // Manager.Start counts from -1, so a level with no restarts reaches here with 0. Restarts
        // map as 0 → 3, 1 → 2, 2 → 1, more → 0.1. The 0.1 marks the level as beaten while
        // MenuPages rounds it to no stars.
        if (numberOfRestarts <= 0 || forceThreeStars == true)
        {
            levelScore = 3f;
        }
        else if (numberOfRestarts == 1)
        {
            levelScore = 2f;
        }
        else if (numberOfRestarts == 2)
        {
            levelScore = 1f;
        }
        else if (numberOfRestarts > 2)
        {
            levelScore = .1f;
        }


        Save();

    }

    void Save()
    {

        // Keeps the best score. For example, a previous 2 and a new 1 leave 2, but the file is
        // still written.
        if(previousScore == 0f || previousScore < levelScore)
        {
            MainMenuManager.menuManagerInstance.levelScore[SceneManager.GetActiveScene().buildIndex] = levelScore;
        }

        MainMenuManager.menuManagerInstance.Save();

    }

}
