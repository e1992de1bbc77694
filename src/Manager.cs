/*
 * Runs each play attempt of a level; Checkpoint and EndPoint read it from the Player-tagged
 * object. Awake sends the run back to the menu after too many respawns. Start counts the attempt,
 * updates the star display, collects bots and spotlights, and restores laser speeds. AlarmSequence
 * fires once per attempt: it starts the stored restart coroutine and alerts every bot and light.
 * After restartPause seconds, the coroutine reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
    public float restartPause = 3f;
    public bool alarmTriggered;
    public AudioSource alarmClip;
    public IEnumerator restartSequence;

    public bool playerIsCarrying;
    public GameObject carriedObject;

    GameObject[] securityBots;
    SpawnPlayer SpawnPlayerScript;
    StarCanvas StarCanvasScript;
    EndPoint EndPointScript;
    GameObject[] spotLights;

    void Awake()
    {
        EndPointScript = GameObject.Find("Door").GetComponent<EndPoint>();
        StarCanvasScript = GameObject.Find("StarCanvas").GetComponent<StarCanvas>();

        Time.timeScale = 1f;

        // Checked before Start's increment. The counter goes -1 → 0 on the first load, then 1, 2,
        // 3 on restarts. The fourth restart sees 3 here and returns to the menu, unless three
        // stars are forced.
        if (SpawnPlayer.spawnPlayerInstance.numberOfRespawns >= 3 && EndPointScript.forceThreeStars == false)
        {
            if (SliderSaver.sliderSaverInstance != null)
            {
                Destroy(SliderSaver.sliderSaverInstance.gameObject);
            }

            Destroy(SpawnPlayer.spawnPlayerInstance.gameObject);
            SceneManager.LoadScene(0);
        }

    }

    void Start()
    {
        SpawnPlayer.spawnPlayerInstance.numberOfRespawns += 1;

        StarCanvasScript.SetStars();

        // Kept in a field so RestartLevel can stop this exact enumerator.
        restartSequence = RestartSequence();

        alarmTriggered = false;

        securityBots = GameObject.FindGameObjectsWithTag("SecurityBot");
        spotLights = GameObject.FindGameObjectsWithTag("Light");

        SpawnPlayer.spawnPlayerInstance.SetVelocities();
    }

    public void AlarmSequence()
    {
        if (alarmTriggered == false)
        {

            alarmTriggered = true;
            StartCoroutine(restartSequence);
            alarmClip.Play();

            if (securityBots != null)
            {
                for (int i = 0; i < securityBots.Length; i++)
                {
                    securityBots[i].GetComponent<SecurityBot>().Triggered();
                }
            }

            if (spotLights != null)
            {
                for (int i = 0; i < spotLights.Length; i++)
                {
                    spotLights[i].GetComponent<SpotLightAlarm>().AlarmTriggered();
                }
            }
        }
    }

    public IEnumerator RestartSequence()
    {

        // RestartLevel clears alarmTriggered and reloads the scene, so the loop does not wait
        // again.
        while (alarmTriggered == true)
        {
            yield return new WaitForSeconds(restartPause);

            RestartLevel();
        }
    }

    public void RestartLevel()
    {

        // RestartLevel is public; stopping here also covers calls that do not come from the
        // coroutine.
        StopCoroutine(restartSequence);
        alarmClip.Stop();

        alarmTriggered = false;

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
