/*
 * Checks how a level run ends, using scenes 0 and 2 from the registered build. An alarm brings a
 * delayed respawn that costs a star. The door scores the run by its restarts, saves the result and
 * returns to the menu.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelRunTests : GameTest
{
    static void Alarm()
    {
        GameObject.FindWithTag("Player").GetComponent<Manager>().AlarmSequence();
    }

    [Fact]
    public void AnAlarmRestartsTheLevelForAStarAndTheDoorSavesTheScore()
    {
        Open(2);
        SpawnPlayer spawn = SpawnPlayer.spawnPlayerInstance;
        spawn.transform.position = new Vector3(4, 1, 0);
        Alarm();
        // The respawn is expected between 2.9 and 3.1 s after the alarm. It puts the player at the
        // spawn point and drops the third star.
        Host.Run(2.9f);
        Assert.Equal(0, spawn.numberOfRespawns);
        Host.Run(0.2f);
        Assert.Equal(1, spawn.numberOfRespawns);
        GameObject player = GameObject.FindWithTag("Player");
        Assert.Equal(new Vector3(4, 1, 0), player.transform.position);
        StarCanvas stars = GameObject.Find("StarCanvas").GetComponent<StarCanvas>();
        Assert.False(stars.star3.enabled);
        Assert.True(stars.star2.enabled);

        // The door loads the menu within 2.3 s and destroys the spawner. Loading from disk must
        // bring back the saved score of 2.
        Enter(GameObject.Find("Door").GetComponent<EndPoint>(), player.GetComponent<BoxCollider2D>());
        Host.Run(2.3f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(spawn == null);
        MainMenuManager menu = MainMenuManager.menuManagerInstance;
        menu.levelScore[2] = 0;
        menu.Load();
        Assert.Equal(2f, menu.levelScore[2]);
    }

    /// <summary>
    /// Each case gives restarts, forced three stars, previous best and expected score. For example,
    /// 0 restarts gives 3, 2 gives 1 and 3 gives 0.1, while a previous 1 beats the 0.1 earned with
    /// 3 restarts.
    /// </summary>
    [Theory]
    [InlineData(0, false, 0f, 3f)]
    [InlineData(2, false, 0f, 1f)]
    [InlineData(3, false, 0f, 0.1f)]
    [InlineData(3, true, 0f, 3f)]
    [InlineData(1, false, 1f, 2f)]
    [InlineData(3, false, 1f, 1f)]
    public void TheDoorScoresByRestartsAndKeepsTheBest(int restarts, bool force, float previous, float score)
    {
        // The menu frame loads saved progress first, so the previous best is set after that frame
        // and before the level loads.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();
        MainMenuManager.menuManagerInstance.levelScore[2] = previous;
        SceneManager.LoadScene(2);
        Host.Frame();
        SpawnPlayer.spawnPlayerInstance.numberOfRespawns = restarts;
        EndPoint door = GameObject.Find("Door").GetComponent<EndPoint>();
        door.forceThreeStars = force;
        Enter(door, GameObject.FindWithTag("Player").GetComponent<BoxCollider2D>());
        Assert.Equal(score, MainMenuManager.menuManagerInstance.levelScore[2]);
    }

    [Theory]
    [InlineData(3, "Menu")]
    public void ARestartAfterThreeRestartsSendsToTheMenu(int restarts, string scene)
    {
        Open(2);
        SpawnPlayer.spawnPlayerInstance.numberOfRespawns = restarts;
        Alarm();
        Host.Run(3.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // Three restarts send the player to the menu, where no SpawnPlayer is left.
        Assert.Equal(restarts < 3, SpawnPlayer.spawnPlayerInstance != null);
    }
}
