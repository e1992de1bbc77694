/*
 * Checks the level-select cube menu. Each test builds a MainMenuManager holding six saved level
 * scores, then menu pages, a page-turn button or a level button inside Host.Build, lets one frame
 * run, and asserts on what those components changed. AssertFace compares the pivot's rotation with
 * one of six fixed cube-face rotations, so each test names the page it expects by face index. The
 * manager is created before the components that read it, and the last level played decides which
 * face the cube opens on and which it plays on.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Cube-face rotations indexed by face number. Face 0 is the one the tests expect on a
    /// session's first menu and for level 35; faces 1 to 5 are the pages reached from the level
    /// thresholds set in Menu.
    /// </summary>
    static readonly Vector3[] Faces = { new Vector3(-90, 0, 0), Vector3.zero, new Vector3(0, 90, 0), new Vector3(0, 180, 0), new Vector3(0, 270, 0), new Vector3(180, 90, 90) };

    /// <summary>
    /// Creates the MainMenuManager the menu components read: six level scores summing to 6.1, which
    /// the tests expect to show as 6 stars, the last level played, and whether this is the
    /// session's first menu.
    /// </summary>
    static void Progress(int lastLevel, bool firstLoad = false)
    {
        MainMenuManager menu = Add<MainMenuManager>();
        menu.levelScore = new[] { 0f, 1f, 3f, 2f, 0.1f, 0f };
        menu.lastLevelPlayed = lastLevel;
        menu.firstLoadOfSession = firstLoad;
    }

    /// <summary>
    /// Builds the menu pages with the first level of each page and of the bonus levels, plus one
    /// page-turn button leading to face 3, then runs a frame so the pages apply the saved progress
    /// before any assertion.
    /// </summary>
    static MenuPages Menu(int lastLevel, int starsRequired = 0, bool firstLoad = false)
    {
        MenuPages pages = null;
        Host.Build(() =>
        {
            Progress(lastLevel, firstLoad);
            pages = Add<MenuPages>();
            pages.pivot = new GameObject("Pivot");
            // These thresholds choose the opening face. With lastLevel 9, the last threshold
            // reached is 8, so the cube opens on face 2, as the first test asserts.
            pages.firstLevelPg1 = 2;
            pages.firstLevelPg2 = 8;
            pages.firstLevelPg3 = 14;
            pages.firstLevelPg4 = 20;
            pages.firstLevelPg5 = 26;
            pages.firstBonusLevel = 31;
            pages.starCount = Add<TextMeshProUGUI>();
            // With 7 stars required against 6 earned, this button is expected to show the locked
            // sprite and the fraction "6/7".
            NextPageInteractability next = Add<NextPageInteractability>();
            next.starsRequired = starsRequired;
            next.thisButton = next.gameObject.AddComponent<Button>();
            next.gameObject.AddComponent<Image>();
            next.lockedImage = new Sprite();
            next.starFraction = next.gameObject.AddComponent<TextMeshProUGUI>();
            next.speechBubble = new GameObject("Bubble");
            next.nextPage = 3;
            next.MenuPages = pages;
            pages.NextPageInteractabilty = new[] { next };
        });
        Host.Frame();
        return pages;
    }

    static void AssertFace(int face, MenuPages pages)
    {
        // Comparing where both rotations send the same vector avoids false failures when different
        // Euler triples, or a negated quaternion, describe the same rotation; 0.01 allows for
        // float error.
        Vector3 v = new Vector3(1, 2, 3);
        Assert.True(Vector3.Distance(Quaternion.Euler(Faces[face]) * v, pages.pivot.transform.rotation * v) < 0.01f);
    }

    [Fact]
    public void TheMenuCountsStarsOpensOnTheLastLevelsPageAndLocksAPage()
    {
        NextPageInteractability next = Menu(9, 7).NextPageInteractabilty[0];
        Assert.Equal("X 6", next.MenuPages.starCount.text);
        AssertFace(2, next.MenuPages);
        Assert.Equal("6/7", next.starFraction.text);
        Assert.Same(next.lockedImage, next.thisButton.image.sprite);
    }

    [Fact]
    public void TheFirstMenuOfASessionShowsTheTitle()
    {
        AssertFace(0, Menu(9, 0, true));
        // The first-load flag is expected to be cleared once the title face has been shown.
        Assert.False(MainMenuManager.menuManagerInstance.firstLoadOfSession);
    }

    /// <summary>
    /// Bonus levels open on faces 1 to 4 by their offset from 30 (31 → 1, 34 → 4), and 35 goes to
    /// face 0. Pressing Play on any level from 26 up is expected to end on face 5, and level 1
    /// opens on face 0 but plays on face 1.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1)]
    [InlineData(7, 1, 1)]
    [InlineData(8, 2, 2)]
    [InlineData(14, 3, 3)]
    [InlineData(20, 4, 4)]
    [InlineData(26, 5, 5)]
    [InlineData(31, 1, 5)]
    [InlineData(32, 2, 5)]
    [InlineData(33, 3, 5)]
    [InlineData(34, 4, 5)]
    [InlineData(35, 0, 5)]
    public void TheCubeOpensAndPlaysOnThePageOfTheLastLevel(int lastLevel, int face, int playFace)
    {
        MenuPages pages = Menu(lastLevel);
        AssertFace(face, pages);
        TitleButtonPlay play = Add<TitleButtonPlay>();
        play.MenuPagesScript = pages;
        play.ButtonPressed();
        // Two seconds lets the pivot finish turning to the play face before it is checked.
        Host.Run(2f);
        AssertFace(playFace, pages);
    }

    [Theory]
    [InlineData(6, false)]
    [InlineData(7, true)]
    public void APageButtonTurnsTheCubeOnlyWithEnoughStars(int starsRequired, bool locked)
    {
        NextPageInteractability next = Menu(9, starsRequired).NextPageInteractabilty[0];
        // With 6 stars, requiring 6 lets the click turn the cube to face 3. Requiring 7 keeps face
        // 2 and shows the speech bubble, which is expected to hide again within about 1.1 more
        // seconds.
        next.thisButton.onClick.Invoke();
        Host.Run(2f);
        AssertFace(locked ? 2 : 3, next.MenuPages);
        Assert.Equal(locked, next.speechBubble.activeSelf);
        Host.Run(1.1f);
        Assert.False(next.speechBubble.activeSelf);
    }

    /// <summary>
    /// Each case reads its score from Progress. Level 2 has score 3 and shows three stars. Level 4
    /// has 0.1 and shows no stars, yet still counts as played. Level 5 has score 0 and waits on
    /// itself, so it stays white and not interactable, shows the locked sprite and has its number
    /// text blanked.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, true)]
    [InlineData(2, 4, 3, true)]
    [InlineData(3, 0, 2, true)]
    [InlineData(4, 0, 0, true)]
    [InlineData(5, 5, 0, false)]
    public void ALevelButtonShowsItsScoreAndWaitsForItsPrerequisite(int level, int unlockedBy, int stars, bool played)
    {
        LevelButton button = null;
        Host.Build(() =>
        {
            Progress(level);
            button = Add<LevelButton>();
            button.levelNumber = level;
            button.levelThatUnlocks = unlockedBy;
            button.button = button.gameObject.AddComponent<Button>();
            button.gameObject.AddComponent<Image>();
            button.lockedImage = new Sprite();
            button.levelNumberText = button.gameObject.AddComponent<TextMeshProUGUI>();
            button.levelNumberText.text = "7";
            button.star1 = new GameObject();
            button.star2 = new GameObject();
            button.star3 = new GameObject();
            button.star1.SetActive(false);
            button.star2.SetActive(false);
            button.star3.SetActive(false);
        });
        Host.Frame();
        Assert.Equal(stars, new[] { button.star1, button.star2, button.star3 }.Count(s => s.activeSelf));
        Assert.Equal(played ? Color.green : Color.white, button.button.colors.normalColor);
        Assert.Equal(played, button.button.interactable);
        Assert.Equal(played ? null : button.lockedImage, button.button.image.sprite);
        Assert.Equal(played ? "7" : "", button.levelNumberText.text);
    }
}
