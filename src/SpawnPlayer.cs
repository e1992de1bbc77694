/*
 * Persistent singleton that spawns the player and carries a level run across scene reloads. It
 * holds the respawn count, checkpoint number, curtain flag, spawn position and laser speeds. The
 * first instance in a level spawns a player at its own position, finds laser spawners and the
 * overview camera, and records the level as last played. On each reload, the scene's new copy
 * spawns a player at the surviving instance's position, marks firstSpawn false and destroys
 * itself. Manager.Start calls SetVelocities, which randomizes laser speeds on the first spawn and
 * restores them by name later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPlayer : MonoBehaviour
{
    public AudioSource backGroundMusic;
    public GameObject player;
    public GameObject spawnPoint;
    public static SpawnPlayer spawnPlayerInstance;

    /// <summary>
    /// Starts at -1 so that Manager.Start's increment makes the first attempt 0.
    /// </summary>
    public int numberOfRespawns = -1;
    /// <summary>
    /// -1 means no checkpoint reached; CheckPointParent then keeps every checkpoint numbered 0 or
    /// higher.
    /// </summary>
    public int checkpointNumber = -1;
    public bool CP;

    public bool firstSpawn = true;

    OverviewCamera OverviewScript;

    public int[] velocity;
    public string[] laserSpawnerNames;

    GameObject[] laserSpawner; 


    private void Awake()
    {
        // Called before the singleton check; a duplicate removes itself in the else branch.
        DontDestroyOnLoad(this);

        // The spawn point is this object itself. Checkpoint moves it, and players spawn at this
        // transform's position.
        spawnPoint = this.gameObject;

        backGroundMusic.Play();

        if (spawnPlayerInstance == null)
        {
            spawnPlayerInstance = this;
            Instantiate(spawnPlayerInstance.player, spawnPlayerInstance.transform.position, spawnPlayerInstance.transform.rotation);

            laserSpawner = GameObject.FindGameObjectsWithTag("LaserSpawner");

            OverviewScript = GameObject.Find("OverviewCamera").GetComponent<OverviewCamera>();
            // The overview starts true on the first spawn; SetVelocities turns it off on later
            // spawns.
            OverviewScript.initialOverview = true;

            if (MainMenuManager.menuManagerInstance != null)
            {
                MainMenuManager.menuManagerInstance.lastLevelPlayed = SceneManager.GetActiveScene().buildIndex;
                MainMenuManager.menuManagerInstance.Save();
            }

        }
        else
        {
            spawnPlayerInstance.firstSpawn = false;
            // Uses the surviving instance's transform, which a checkpoint may have moved.
            Instantiate(spawnPlayerInstance.player, spawnPlayerInstance.transform.position, spawnPlayerInstance.transform.rotation);

            DestroyObject(this.gameObject);
        }

    }

    private void Start()
    {
        backGroundMusic.Play();
    }

    public void SetVelocities()
    {

            if (firstSpawn == true)
            {
                // velocity and laserSpawnerNames are filled by the same index, so both must be at
                // least as long as laserSpawner.
                for (int i = 0; i < laserSpawner.Length; i++)
                {

                    if (laserSpawner[i].GetComponent<LaserSpawner>() != null)
                    {

                        // Since the result is stored in an int array, Random.Range gets int
                        // arguments and excludes its maximum. For example, approxVelocity 10 and
                        // velocityRange 3 give 7 to 12.
                        laserSpawner[i].GetComponent<LaserSpawner>().velocity = laserSpawner[i].GetComponent<LaserSpawner>().approxVelocity + UnityEngine.Random.Range(-laserSpawner[i].GetComponent<LaserSpawner>().velocityRange, laserSpawner[i].GetComponent<LaserSpawner>().velocityRange);

                        velocity[i] = laserSpawner[i].GetComponent<LaserSpawner>().velocity;
                        laserSpawnerNames[i] = laserSpawner[i].transform.name;

                        if (laserSpawner[i].GetComponent<LaserSpawner>().optimizingFireRate == true)
                        {
                            laserSpawner[i].GetComponent<LaserSpawner>().OptimizeFireRate();
                        }

                    }

                }
                // A second pass, so spawners with LaserMatchVelocity overwrite their own random
                // value. They copy the other spawner's value after the first pass has set it.
                for (int i = 0; i < laserSpawner.Length; i++)
                {

                    if (laserSpawner[i].GetComponent<LaserSpawner>() != null && laserSpawner[i].GetComponent<LaserMatchVelocity>() != null)
                    {

                        laserSpawner[i].GetComponent<LaserSpawner>().velocity = laserSpawner[i].GetComponent<LaserMatchVelocity>().ThatLaserSpawnerScript.velocity;

                            velocity[i] = laserSpawner[i].GetComponent<LaserSpawner>().velocity;
                        laserSpawnerNames[i] = laserSpawner[i].transform.name;

                        if (laserSpawner[i].GetComponent<LaserSpawner>().optimizingFireRate == true)
                        {
                            laserSpawner[i].GetComponent<LaserSpawner>().OptimizeFireRate();
                        }

                    }

                }
            }
            else if (firstSpawn == false)
            {
                OverviewScript.initialOverview = false;

                for(int i = 0; i < laserSpawner.Length; i++)
                {
                    // The reloaded scene has new objects, so each spawner is found again by its
                    // saved name. Names must be unique for Find to return the right one.
                    laserSpawner[i] = GameObject.Find(laserSpawnerNames[i]);
                }              


                for (int i = 0; i < laserSpawner.Length; i++)
                {
                    if (laserSpawner[i].GetComponent<LaserSpawner>() != null)
                    {
                        // Restores the speed saved on the first spawn, so lasers keep the same
                        // speeds across restarts.
                        laserSpawner[i].GetComponent<LaserSpawner>().velocity = velocity[i];

                        if(laserSpawner[i].GetComponent<LaserSpawner>().optimizingFireRate == true)
                    {
                        laserSpawner[i].GetComponent<LaserSpawner>().OptimizeFireRate();
                    }

                    }
                }
                
            }

    }
}
