/*
 * A spinning checkpoint pickup. On start it may move to a randomized position and it detaches its
 * spawn location. It borrows SpawnPlayer's AudioSource and keeps it muted for one second. When the
 * player enters while no alarm is active, it moves the persistent spawn point here and records its
 * number and curtain flag on SpawnPlayer. It then hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{

    public Manager manager;

    public GameObject spawnLocation;
    public AudioSource cpSound;
    public GameObject checkPoint;

    public int checkPointNumber;
    public bool checkPointCurtains;
    public bool mapRandomization;



    // Start is called before the first frame update
    void Start()
    {


        if (mapRandomization == true)
        {
            // checkPointNumber is used directly as an index into checkPointLocations, so it must
            // be a valid index there.
            this.transform.position = SliderSaver.sliderSaverInstance.GetComponent<MapSizeRandomization>().checkPointLocations[checkPointNumber].position;
        }

        // Once detached, spawnLocation no longer swings around with the rotation in Update. Its
        // position is what the spawn point copies.
        spawnLocation.transform.parent = null;

        cpSound = SpawnPlayer.spawnPlayerInstance.GetComponent<AudioSource>();
        // Muted for one second so that touching a checkpoint right after a scene load plays no
        // sound.
        cpSound.enabled = false;


        StartCoroutine(EnableSound());
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector2(20, 30) * Time.deltaTime * 3);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        // The Manager is looked up on every trigger because SpawnPlayer instantiates a new player
        // on each scene load.
        manager = GameObject.FindGameObjectWithTag("Player").GetComponent<Manager>();

        if (other.tag == "Player" && manager.alarmTriggered == false)
        {
            SpawnPlayer.spawnPlayerInstance.spawnPoint.transform.position = spawnLocation.transform.position;

            if (checkPointCurtains == true)
            {
                SpawnPlayer.spawnPlayerInstance.CP = true;
            }

            GetComponent<Renderer>().enabled = false;

            if (cpSound.enabled == true)
            {
                cpSound.Play();
            }


            // After the next reload, CheckPointParent destroys every checkpoint numbered at or
            // below this value.
            SpawnPlayer.spawnPlayerInstance.checkpointNumber = checkPointNumber;

            checkPoint.SetActive(false);

        }

    }

    IEnumerator EnableSound()
    {
        yield return new WaitForSeconds(1f);

        cpSound.enabled = true;
    }

}
