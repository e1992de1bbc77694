// The start: does Unity's part for the game, since the engine itself is not rebuilt (stubs/ holds
// its stand-in). It registers the build's scenes and builds each with the game's own classes as the
// scene holds them, runs frames, and sends the player's input and the door's trigger, as the
// engine's input and physics would. The save stays in the folder named by the first argument.
using System;
using System.IO;
using System.Linq;
using Narrate;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.Cameras;

/// <summary>
/// Holds one builder per scene. Each builder makes the scene's objects in code and sets the fields
/// the scene would hold. Host runs a builder when its scene loads, and the scripts' Awake and
/// OnEnable wait until the whole builder has returned. So fields set after AddComponent are already
/// in place when those messages run.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The build index of Level1. It follows from the order in Register: Menu is 0, LoadScreen is
    /// 1, Level1 is 2.
    /// </summary>
    public const int LevelIndex = 2;

    /// <summary>The build: the menu at 0, the load screen, one level.</summary>
    public static void Register()
    {
        // The order of these calls sets the build indices that LoadScene(0) in Main and LevelIndex
        // rely on.
        Host.AddScene("Menu", Menu);
        Host.AddScene("LoadScreen", LoadScreen);
        Host.AddScene("Level1", Level);
    }

    /// <summary>
    /// Makes a fresh object in the scene being built and returns its single new component of type
    /// T, so the caller can fill that component's fields.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// The object is made inactive before it is returned, so these stars start hidden; ShowMenu
    /// counts only the active ones.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static void Menu()
    {
        // levelScore is sized by the number of scenes in the build so it can be indexed by build
        // index; Main reads the slot at LevelIndex.
        Add<MainMenuManager>("MainMenuManager").levelScore = new float[SceneManager.sceneCountInBuildSettings];

        MenuPages pages = Add<MenuPages>("MenuPages");
        pages.pivot = new GameObject("Pivot");
        pages.firstLevelPg1 = LevelIndex;
        pages.firstLevelPg2 = 8;
        pages.firstLevelPg3 = 14;
        pages.firstLevelPg4 = 20;
        pages.firstLevelPg5 = 26;
        pages.firstBonusLevel = 31;
        pages.NextPageInteractabilty = new NextPageInteractability[0];
        pages.starCount = Add<TextMeshProUGUI>("StarCount");

        LevelButton level = Add<LevelButton>("Level1Button");
        // levelNumber is the build index and levelString the name of one scene, Level1, so the two
        // must change together.
        level.levelNumber = LevelIndex;
        level.levelString = "Level1";
        level.button = level.gameObject.AddComponent<Button>();
        level.gameObject.AddComponent<Image>();
        level.levelNumberText = level.gameObject.AddComponent<TextMeshProUGUI>();
        level.star1 = Hidden("Star1");
        level.star2 = Hidden("Star2");
        level.star3 = Hidden("Star3");
        // The click is wired here, as a scene's saved event would be; Main presses the button by
        // invoking onClick.
        level.button.onClick.AddListener(level.ButtonPressed);
    }

    public static void LoadScreen()
    {
        LoadScreenText screen = Add<LoadScreenText>("LoadScreenText");
        screen.loadingText = screen.gameObject.AddComponent<TextMeshProUGUI>();
        screen.helpTexts = new[] { "", "", "Walk right to reach the door." };
        screen.loadingSprite = Add<SpriteRenderer>("HelpImage");
        screen.helpImages = new[] { new Sprite(), new Sprite(), new Sprite() };
        screen.loadMusic = screen.gameObject.AddComponent<AudioSource>();
    }

    public static void Level()
    {
        // The player is made as a prefab: its object stays outside the scene, gets no messages and
        // can't be found by name or tag. It comes alive only as a copy made with Instantiate;
        // spawn.player holds the template.
        GameObject player = Host.Prefab(() =>
        {
            // The tag lets the tag lookups in AutoCam, AlternateCameraTarget and Main find the
            // live copy, not the prefab, which is never in the scene.
            GameObject p = new GameObject("Player") { tag = "Player" };
            p.AddComponent<Rigidbody2D>();
            p.AddComponent<Animator>();
            p.AddComponent<BoxCollider2D>();
            p.AddComponent<CircleCollider2D>();
            p.AddComponent<SpriteRenderer>();
            p.AddComponent<Platformer2DUserControl>();
            p.AddComponent<Manager>().alarmClip = p.AddComponent<AudioSource>();
            return p;
        });

        SpawnPlayer spawn = Add<SpawnPlayer>("SpawnPoint");
        spawn.backGroundMusic = spawn.gameObject.AddComponent<AudioSource>();
        spawn.player = player;
        spawn.velocity = new int[0];
        spawn.laserSpawnerNames = new string[0];

        EndPoint end = Add<EndPoint>("Door");
        // The door stands at x = 12, and Main walks the player right until its x reaches this
        // value.
        end.transform.position = new Vector3(12, 0, 0);
        end.door = end.gameObject;
        end.gameObject.AddComponent<SpriteRenderer>();
        end.doorOpen = new Sprite();
        end.fireworks1 = Add<ParticleSystem>("Fireworks1");
        end.fireworks2 = Add<ParticleSystem>("Fireworks2");
        end.endLevelSound = end.gameObject.AddComponent<AudioSource>();

        StarCanvas stars = Add<StarCanvas>("StarCanvas");
        stars.star1 = Add<Image>("Star1");
        stars.star2 = Add<Image>("Star2");
        stars.star3 = Add<Image>("Star3");

        DisableCharacter controls = Add<DisableCharacter>("MobileControls");
        controls.left = Add<Image>("Left");
        controls.right = Add<Image>("Right");
        controls.up = Add<Image>("Up");
        controls.down = Add<Image>("Down");
        controls.jump = Add<Image>("Jump");

        NarrationManager narration = Add<NarrationManager>("NarrationManager");
        narration.narrationText = Add<TextMeshProUGUI>("NarrationText");
        narration.speakerText = Add<TextMeshProUGUI>("SpeakerText");
        narration.narrationAudio = narration.gameObject.AddComponent<AudioSource>();
        narration.DisableCharacterScript = controls;

        GameObject rig = new GameObject("CameraRig");
        rig.AddComponent<AutoCam>();
        Camera main = Add<Camera>("MainCamera");
        main.tag = "MainCamera";
        // Parenting the main camera to the rig makes AutoCam's moves of the rig carry the camera
        // with it.
        main.transform.SetParent(rig.transform);

        OverviewCamera overview = Add<OverviewCamera>("OverviewCamera");
        overview.transform.position = new Vector3(6, 4, 0);
        overview.camera1 = main;
        overview.camera2 = overview.gameObject.AddComponent<Camera>();
        overview.camera2.orthographicSize = 12;
        overview.cameraRig = rig;
        overview.zoomSound = overview.gameObject.AddComponent<AudioSource>();
        overview.DisableCharacterScript = controls;
        overview.AlternateTargetScript = Add<AlternateCameraTarget>("AlternateTarget");
        // The alternate target starts on the overview point, so its Start records (6, 4, 0) as the
        // overview position.
        overview.AlternateTargetScript.transform.position = overview.transform.position;
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // The save folder comes from the first argument, or else from a folder under the system
        // temp path. It is set before anything reads persistentDataPath.
        Host.PersistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "PuzzleGameSave");
        Console.WriteLine("Save folder: " + Application.persistentDataPath);
        Scenes.Register();
        // As in Unity, the load completes in the next frame, so Frame must run before the menu's
        // objects exist.
        SceneManager.LoadScene(0);
        Host.Frame();
        ShowMenu();

        // Presses the level button by invoking its listeners, as the UI would on a click.
        GameObject.Find("Level1Button").GetComponent<Button>().onClick.Invoke();
        // Half a second of 0.02 s frames is 25 frames (t = 0.01 … 0.49), giving the scene change
        // time to happen before the load screen's text is read.
        Host.Run(0.5f);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + " - " + GameObject.Find("LoadScreenText").GetComponent<TextMeshProUGUI>().text);

        // A key press for scripts that wait on Input.anyKeyDown, such as DPLoadScreen when it is
        // asked to wait.
        Host.Press(KeyCode.Space);
        // Six seconds, or 300 frames, pass before the player is looked up. FindWithTag returns
        // only the live copy.
        Host.Run(6f);
        GameObject player = GameObject.FindWithTag("Player");
        GameObject door = GameObject.Find("Door");
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + " - the fly-over is done, the player walks right");

        // The engine's physics moves the body by its velocity and reports the door's trigger.
        Host.SetAxis("Horizontal", 1f);
        // Stands in for the physics step. Each frame first lets the scripts set the velocity from
        // the Horizontal axis, then moves the body by velocity times deltaTime.
        while (player.transform.position.x < door.transform.position.x)
        {
            Host.Frame();
            Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
            player.transform.position = player.transform.position + new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
        }
        Host.SetAxis("Horizontal", 0f);
        // Sends the message the engine's physics would send on contact. SendMessage reaches
        // private handlers too.
        door.SendMessage("OnTriggerEnter2D", player.GetComponent<BoxCollider2D>());
        Console.WriteLine("Door reached at x = " + player.transform.position.x.ToString("F1") + "; level score saved: " + MainMenuManager.menuManagerInstance.levelScore[Scenes.LevelIndex]);

        // Three seconds, or 150 frames, let the level's end play out before the menu is read
        // again.
        Host.Run(3f);
        ShowMenu();
    }

    static void ShowMenu()
    {
        // The objects are looked up anew on each call, because a scene load replaces them.
        LevelButton level = GameObject.Find("Level1Button").GetComponent<LevelButton>();
        // The stars start inactive, so any count above zero means code in the menu turned them on.
        int shown = new[] { level.star1, level.star2, level.star3 }.Count(star => star.activeSelf);
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + " - stars " + GameObject.Find("StarCount").GetComponent<TextMeshProUGUI>().text
            + ", Level1 button stars: " + shown + ", page turned to " + GameObject.Find("Pivot").transform.eulerAngles);
    }
}
