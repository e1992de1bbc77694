/*
 * Tests checkpoints and what depends on them: reaching one moves the spawn point and removes that
 * checkpoint from later loads, and only the player counts, and only outside an alarm. Lights,
 * narrations and tools set themselves by the checkpoint reached, a picked-up tool is shown and
 * narrated, and the mobile check keeps one set of narrations. State carried between loads is read
 * through SpawnPlayer.spawnPlayerInstance.
 */
using Narrate;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CheckpointTests : GameTest
{
    /// <summary>The example's level with checkpoints 0 and 1 under a CheckPointParent, opened from the menu.</summary>
    static Collider2D OpenLevel()
    {
        // These become build indices 0, 1 and 2, so LoadScene(2) opens Level1; a load takes effect
        // only at the next frame, hence a Host.Frame after each call.
        Host.AddScene("Menu", Scenes.Menu);
        Host.AddScene("LoadScreen", Scenes.LoadScreen);
        Host.AddScene("Level1", () =>
        {
            Scenes.Level();
            Transform parent = Add<CheckPointParent>("CheckPoints").transform;
            // Two checkpoints are built: CP0 at x = 3 and CP1 at x = 6, each with a spawn point
            // one unit above it.
            for (int i = 0; i < 2; i++)
            {
                Checkpoint cp = Add<Checkpoint>("CP" + i);
                cp.transform.SetParent(parent);
                cp.transform.position = new Vector3(3 + 3 * i, 0, 0);
                cp.checkPointNumber = i;
                cp.checkPoint = cp.gameObject;
                cp.gameObject.AddComponent<SpriteRenderer>();
                cp.spawnLocation = new GameObject("Spawn" + i);
                cp.spawnLocation.transform.SetParent(cp.transform);
                cp.spawnLocation.transform.position = new Vector3(3 + 3 * i, 1, 0);
            }
        });
        SceneManager.LoadScene(0);
        Host.Frame();
        SceneManager.LoadScene(2);
        Host.Frame();
        return GameObject.FindWithTag("Player").GetComponent<BoxCollider2D>();
    }

    [Fact]
    public void ACheckpointMovesTheSpawnAndIsGoneAfterARestart()
    {
        Collider2D player = OpenLevel();
        Checkpoint cp = GameObject.Find("CP0").GetComponent<Checkpoint>();
        Enter(cp, player);
        Assert.Equal(new Vector3(3, 1, 0), SpawnPlayer.spawnPlayerInstance.transform.position);
        Assert.Equal(0, SpawnPlayer.spawnPlayerInstance.checkpointNumber);
        Assert.False(cp.GetComponent<Renderer>().enabled);
        Assert.False(cp.gameObject.activeSelf);

        // After reloading by name, the reached CP0 is expected to be gone, the unreached CP1 kept,
        // and the player placed at CP0's spawn point (3, 1, 0).
        SceneManager.LoadScene("Level1");
        Host.Frame();
        Assert.Null(GameObject.Find("CP0"));
        Assert.NotNull(GameObject.Find("CP1"));
        Assert.Equal(new Vector3(3, 1, 0), GameObject.FindWithTag("Player").transform.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnlyThePlayerOutsideAnAlarmReachesACheckpoint(bool alarm)
    {
        Collider2D player = OpenLevel();
        player.GetComponent<Manager>().alarmTriggered = alarm;
        Checkpoint cp = GameObject.Find("CP1").GetComponent<Checkpoint>();
        // Each case breaks one condition, either the player during an alarm or a crate with no
        // alarm, so checkpoint −1 and the spawn at the origin must stay untouched.
        Enter(cp, alarm ? player : Body("Crate"));
        Assert.Equal(-1, SpawnPlayer.spawnPlayerInstance.checkpointNumber);
        Assert.Equal(Vector3.zero, SpawnPlayer.spawnPlayerInstance.transform.position);
        Assert.True(cp.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, false)]
    [InlineData(2, false)]
    [InlineData(0, true)]
    public void ObjectsStartByTheCheckpointReached(int reached, bool respawned)
    {
        Open(2);
        SpawnPlayer.spawnPlayerInstance.checkpointNumber = reached;
        SpawnPlayer.spawnPlayerInstance.firstSpawn = !respawned;
        LightsOffStart lights = null;
        RemoveNarrations remove = null;
        NewTool tool = null;
        Host.Build(() =>
        {
            lights = Add<LightsOffStart>();
            lights.checkPointNumber = 1;
            lights.lights = lights.gameObject.AddComponent<Light>();
            // The lights start in the opposite state to the one expected, so every case checks
            // that they were switched.
            lights.lights.enabled = reached == 1;
            remove = Add<RemoveNarrations>();
            remove.checkPointNumber = 1;
            remove.destroyAfterFirstSpawn = true;
            remove.narrationToBeRemoved = new GameObject("Narration");
            tool = Add<NewTool>();
            tool.checkPointNumber = 1;
            tool.Tool = new GameObject("Tool");
        });
        Host.Frame();
        Assert.Equal(reached != 1, lights.lights.enabled);
        // With checkpoint 1 as the threshold, the narration survives only when nothing was reached
        // on a first spawn. From 1 up the tool is active and the NewTool is expected to compare
        // equal to null once destroyed.
        Assert.Equal(reached < 1 && !respawned, remove.narrationToBeRemoved != null);
        Assert.Equal(reached >= 1, tool.Tool.activeSelf);
        Assert.Equal(reached < 1, tool != null);
    }

    [Fact]
    public void APickedUpToolShowsAndNarrates()
    {
        Collider2D player = OpenLevel();
        NewTool tool = null;
        Host.Build(() =>
        {
            tool = Add<NewTool>();
            // Checkpoint 5 is not reached here, so the tool starts hidden and only a pickup shows
            // it.
            tool.checkPointNumber = 5;
            tool.Tool = new GameObject("Tool");
            tool.ProximityNarrationTrigger = Add<ProximityNarrationTrigger>();
            tool.ProximityNarrationTrigger.phrases = new[] { new Phrase { text = "A tool!", speaker = "Ada", duration = 1 } };
        });
        Host.Frame();
        // A crate is ignored; after the player enters and a frame passes, the tool shows, its
        // NewTool is gone and the phrase's text and speaker appear.
        Enter(tool, Body("Crate"));
        Assert.False(tool.Tool.activeSelf);
        Enter(tool, player);
        Host.Frame();
        Assert.True(tool.Tool.activeSelf);
        Assert.True(tool == null);
        Assert.Equal("A tool!", GameObject.Find("NarrationText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("Ada", GameObject.Find("SpeakerText").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void MobileCheckKeepsOnlyTheMobileNarrations()
    {
        MobileCheck check = null;
        Host.Build(() =>
        {
            check = Add<MobileCheck>();
            // With mobile set false at build time, the test expects the computer-only object to be
            // destroyed and the mobile-only one to be kept.
            check.mobile = false;
            check.onlyMobileNarrations = new[] { new GameObject("Mobile") };
            check.onlyComputerNarrations = new[] { new GameObject("Computer") };
        });
        Host.Frame();
        Assert.True(check.onlyComputerNarrations[0] == null);
        Assert.True(check.onlyMobileNarrations[0] != null);
    }
}
