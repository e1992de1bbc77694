/*
 * Checks that a level button goes through the load screen: the button shows the load screen text,
 * and a key press then opens the level.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadScreenTests : GameTest
{
    [Fact]
    public void ALevelButtonShowsTheLoadScreenUntilAKeyThenTheLevel()
    {
        Open(0);
        GameObject.Find("Level1Button").GetComponent<LevelButton>().ButtonPressed();
        Host.Run(1f);
        Assert.Equal("LoadScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("Walk right to reach the door.", GameObject.Find("LoadScreenText").GetComponent<TextMeshProUGUI>().text);

        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Frame();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // The load screen keeps the level's build index and must not be duplicated by the scene
        // change.
        Assert.Equal(2, DPLoadScreen.Instance.LoadID);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<DPLoadScreen>() != null);
    }
}
