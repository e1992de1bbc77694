/*
 * Covers switch levers, sticky pressure plates and a smoke plate, built from objects placed with
 * At and lasers made by Laser as tagged children. Tests fire trigger entries with Enter and Exit
 * and simulate clicks by sending OnMouseDown. They then advance time with Host.Run and check the
 * positions, active states and effects the components are expected to reach. The switch drives a
 * SwitchCurtain directly while a SwitchLasers reads the switch, and the three sticky-plate
 * components each react to the same Moveable body.
 */
using Narrate;
using StandIn;
using UnityEngine;
using Xunit;

public class PlateTests : GameTest
{
    static GameObject At(float x, float y)
    {
        GameObject go = new GameObject();
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Laser(Transform parent)
    {
        GameObject laser = new GameObject { tag = "Laser" };
        laser.transform.SetParent(parent);
        return laser;
    }

    [Fact]
    public void ASwitchSwingsSlidesItsCurtainAndSwapsLasers()
    {
        Switch lever = null;
        GameObject curtain = null, laser1 = null, laser2 = null;
        Host.Build(() =>
        {
            lever = Add<Switch>();
            lever.halo = lever.gameObject.AddComponent<Light>();
            lever.switchSound1 = lever.switchSound2 = lever.gameObject.AddComponent<AudioSource>();
            lever.connectedToCurtain = true;
            SwitchCurtain slide = lever.SwitchCurtainScript = Add<SwitchCurtain>();
            slide.curtain = curtain = At(0, 0);
            slide.curtainSound = lever.switchSound1;
            slide.flare1 = slide.flare2 = Add<ParticleSystem>();
            slide.xTargetPosition = 4;
            SwitchLasers lasers = Add<SwitchLasers>();
            lasers.switchScript = lever;
            laser1 = Laser(lasers.laserParent1 = At(0, 0).transform);
            laser2 = Laser(lasers.laserParent2 = At(0, 0).transform);
            // laser1 starts hidden and laser2 shown, so each swap shows up as both flags flipping.
            laser1.SetActive(false);
        });
        // Sends the message Unity uses for a mouse click on the object.
        System.Action click = () => lever.gameObject.SendMessage("OnMouseDown");
        Host.Frame();
        click();
        // With no player in range, the click leaves the switch off.
        Assert.False(lever.switchOn);

        Enter(lever, Body("Player"));
        click();
        // After 2.3 s the lever has swung to z 320 (that is, -40), the curtain has slid to
        // xTargetPosition 4 and the lasers have swapped. The second click swings the lever back to
        // 40 and returns the curtain and lasers.
        Host.Run(2.3f);
        Assert.Equal(320f, lever.transform.eulerAngles.z, 0.01f);
        Assert.Equal(new Vector3(4, 0, 0), curtain.transform.position);
        Assert.True(laser1.activeSelf && !laser2.activeSelf);

        click();
        Host.Run(2.1f);
        Assert.Equal(40f, lever.transform.eulerAngles.z, 0.01f);
        Assert.Equal(Vector3.zero, curtain.transform.position);
        Assert.True(laser2.activeSelf && !laser1.activeSelf);
    }

    [Fact]
    public void StickyPlatesMoveAndSwitchThings()
    {
        // Scene 2 is opened so that the player's Manager and the narration singleton exist.
        Open(2);
        StickyPlate plate = null;
        StickyPlateLasers off = null;
        StickyPlateLights on = null;
        Host.Build(() =>
        {
            plate = Add<StickyPlate>();
            plate.pressurePlate = At(3, 1);
            plate.curtain = At(2, 2);
            plate.curtainSound = plate.gameObject.AddComponent<AudioSource>();
            plate.flare = Add<ParticleSystem>();
            plate.yCurtainPosition = 6;
            off = Add<StickyPlateLasers>();
            // off sits under a parent at y 5 with yPlatePosition -1, and the test expects it to
            // end at world y 4.
            off.transform.SetParent(At(0, 5).transform);
            off.yPlatePosition = -1;
            off.offSound = plate.curtainSound;
            off.lasers = At(0, 0);
            on = Add<StickyPlateLights>();
            on.lights = on.gameObject.AddComponent<Light>();
            on.lightSwitchSound = plate.curtainSound;
            on.xPlatePosition = 5;
            on.triggeringControls = true;
            on.controls = At(0, 0);
            on.ProximityNarrationTrigger = Add<ProximityNarrationTrigger>();
            on.ProximityNarrationTrigger.phrases = new[] { new Phrase { text = "On", duration = 1 } };
        });
        Host.Frame();
        Assert.False(on.controls.activeSelf);
        Manager manager = GameObject.FindWithTag("Player").GetComponent<Manager>();
        // While the alarm is on, the player's entry leaves the lasers active.
        manager.alarmTriggered = true;
        Enter(off, Body("Player"));
        Assert.True(off.lasers.activeSelf);
        manager.alarmTriggered = false;

        // One Moveable box entering all three plates turns the lasers off, turns the lights and
        // controls on, and starts the linked proximity narration.
        BoxCollider2D box = Body("Moveable");
        on.lights.enabled = false;
        Enter(plate, box);
        Enter(off, box);
        Enter(on, box);
        Assert.False(off.lasers.activeSelf);
        Assert.True(on.lights.enabled && on.controls.activeSelf);
        Assert.Equal("On", NarrationManager.narrationManagerInstance.narrationText.text);
        Host.Run(1.6f);
        // After 1.6 s the box has been destroyed (Unity's == null). The pressure plate has moved
        // from y 1 to 0, the curtain to (0, 6, 0) and the light plate to x 5. After another 1.5 s
        // the flare has stopped and triggered has reset.
        Assert.True(box == null);
        Assert.Equal(new Vector3(3, 0, 0), plate.pressurePlate.transform.position);
        Assert.Equal(new Vector3(0, 6, 0), plate.curtain.transform.position);
        Assert.Equal(4, off.transform.position.y);
        Assert.Equal(new Vector3(5, 0, 0), on.transform.position);
        Host.Run(1.5f);
        Assert.False(plate.flare.isPlaying || plate.triggered);
    }

    [Fact]
    public void ASmokePlateRunsTheStormWhileItsFirstBodyStays()
    {
        SmokeActivatorPressurePlate plate = null;
        SpriteRenderer laser = null;
        Host.Build(() =>
        {
            // The plate object is its own pressure plate, so its transform is what sinks toward
            // targetYPlatePosition -1.
            plate = Add<SmokeActivatorPressurePlate>();
            plate.pressurePlate = plate.gameObject;
            plate.targetYPlatePosition = -1;
            plate.sandStorm = plate.gameObject.AddComponent<ParticleSystem>();
            plate.windSound = plate.gameObject.AddComponent<AudioSource>();
            plate.laserParents = new[] { Add<SmokeLasers>().gameObject };
            laser = Laser(plate.laserParents[0].transform).AddComponent<SpriteRenderer>();
        });
        Host.Frame();
        Assert.False(laser.enabled);

        BoxCollider2D first = Body("Moveable"), second = Body("Pickupable");
        Enter(plate, first);
        Enter(plate, second);
        // The second body leaving changes nothing; only the first body's exit is expected to stop
        // the storm, the wind and the laser.
        Exit(plate, second);
        Assert.True(plate.sandStorm.isPlaying && plate.windSound.isPlaying && laser.enabled);
        Host.Run(1f);
        // After one second the plate is between -0.9 and -0.8, still short of -1, so it moves
        // gradually.
        Assert.InRange(plate.transform.position.y, -0.9f, -0.8f);

        Exit(plate, first);
        Assert.False(plate.sandStorm.isPlaying || plate.windSound.isPlaying || laser.enabled);
    }
}
