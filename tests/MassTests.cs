/*
 * Checks the pressure plate and the mass spawners in scene 2. Bodies come from prefabs with a tag
 * and a mass. The plate weighs what enters and leaves it, then lifts its curtain, leaves it down
 * or raises the player's alarm.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MassTests : GameTest
{
    /// <summary>
    /// The curtain rises to y 5 when opened. The test reads the plate's text and sound to see its
    /// state.
    /// </summary>
    static PressurePlate Plate()
    {
        Open(2);
        PressurePlate plate = null;
        Host.Build(() =>
        {
            plate = Add<PressurePlate>();
            plate.pressurePlate = new GameObject("Pad");
            plate.curtain = new GameObject("Curtain");
            plate.yCurtainPosition = 5;
            plate.plateText = Add<Text>();
            plate.curtainSound = Add<AudioSource>();
        });
        Host.Frame();
        return plate;
    }

    static GameObject Mass(string tag)
    {
        return Host.Prefab(() => Body(tag).gameObject);
    }

    [Fact]
    public void ASpawnedMassOpensThePlateAndABallTakesItsMassFromDensity()
    {
        PressurePlate plate = Plate();
        MassSpawner spawner = null;
        MassSlider label = null;
        BallSpawner balls = null;
        Host.Build(() =>
        {
            spawner = Add<MassSpawner>();
            spawner.spawnLocation = new GameObject("Spawn");
            spawner.xSlider = Add<Slider>();
            spawner.ySlider = Add<Slider>();
            spawner.spawnButton = Add<Button>();
            spawner.sliderButton = Add<Button>();
            spawner.sliderCanvas = Add<Canvas>();
            spawner.initialCanvas = Add<Canvas>();
            spawner.createdObject = Mass("Moveable");
            spawner.density = 10;
            label = Add<MassSlider>();
            label.mSlider = spawner.xSlider;
            label.mText = Add<Text>();
            balls = Add<BallSpawner>();
            balls.spawnLocation = spawner.spawnLocation;
            balls.ball = Mass("Pickupable");
        });
        Host.Frame();
        // The plate's label is expected to read "96.04 N" after the first frame.
        Assert.Equal("96.04 N", plate.plateText.text);
        spawner.sliderButton.onClick.Invoke();
        Assert.True(spawner.sliderCanvas.enabled);
        spawner.xSlider.value = 2;
        spawner.ySlider.value = 0.5f;
        Assert.Equal("2.0 m", label.mText.text);
        // Two clicks yield one mass, and the initial canvas is shown again.
        spawner.spawnButton.onClick.Invoke();
        spawner.spawnButton.onClick.Invoke();
        Host.Frame();
        GameObject mass = Assert.Single(GameObject.FindGameObjectsWithTag("Moveable"));
        // The spawned mass takes its x and y scale from the two sliders, with z left at 1.
        Assert.Equal(new Vector3(2, 0.5f, 1), mass.transform.localScale);
        Assert.True(spawner.initialCanvas.enabled);

        Enter(plate, mass.GetComponent<BoxCollider2D>());
        // After 2.1 s, the curtain has reached y 5 and the sound has stopped.
        Host.Run(2.1f);
        Assert.Equal(5f, plate.curtain.transform.position.y);
        Assert.False(plate.curtainSound.isPlaying);

        balls.SpawnMass();
        GameObject ball = GameObject.Find("Pickupable(Clone)");
        // A ball spawned at that location is expected to have a mass of 320.
        Assert.Equal(320f, ball.GetComponent<Rigidbody2D>().mass, 3);
    }

    [Fact]
    public void ThePlateOpensOnlyWithinItsMasses()
    {
        PressurePlate plate = Plate();
        BoxCollider2D small = Body("Pickupable", 4f);
        // A Crate of mass 10 and a Pickupable of mass 4 alone do not open the plate.
        Enter(plate, Body("Crate", 10f));
        Enter(plate, small);
        Host.Run(2.1f);
        Assert.Equal(0f, plate.curtain.transform.position.y);

        // Adding a Moveable of 6 (4 + 6 = 10) opens it: the curtain is halfway, at 2.5, after 1 s.
        // Removing the 4 lowers it again.
        Enter(plate, Body("Moveable", 6f));
        Host.Run(1f);
        Assert.Equal(2.5f, plate.curtain.transform.position.y, 3);
        Assert.True(plate.curtainSound.isPlaying);
        Exit(plate, small);
        Host.Run(2.1f);
        Assert.Equal(0f, plate.curtain.transform.position.y, 3);
    }

    [Fact]
    public void AnAlarmKeepsTheCurtainAndStopsCounting()
    {
        PressurePlate plate = Plate();
        BoxCollider2D heavy = Body("Moveable", 12f);
        // A Moveable of 12 raises the alarm at once. After that, entries and exits no longer move
        // the curtain.
        Enter(plate, heavy);
        Assert.True(GameObject.FindWithTag("Player").GetComponent<Manager>().alarmTriggered);
        Enter(plate, Body("Moveable", 10f));
        Exit(plate, heavy);
        Host.Run(2.1f);
        Assert.Equal(0f, plate.curtain.transform.position.y);
    }
}
