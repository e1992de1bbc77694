/*
 * Checks the launcher family by building each launcher with its sliders, labels, timer and sound,
 * then entering bodies through trigger messages and stepping frames. Sliders feed the launchers
 * through the labels, which show rounded values. Entering a launcher starts a flight that locks
 * the sliders and plays the ticking clock. A timer, a catcher, a stopper, an alarm or the body's
 * removal ends the flight and unlocks the sliders again. The cannon tests also load scene 2 so
 * that a real Player and its Manager exist.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

public class LauncherTests : GameTest
{
    static Slider Slide(float value)
    {
        Slider slider = Add<Slider>();
        slider.value = value;
        return slider;
    }

    static TextMeshProUGUI Label()
    {
        return Add<TextMeshProUGUI>();
    }

    /// <summary>
    /// The Animator and Platformer2DUserControl let the launchers turn player controls off and back
    /// on, which the tests then read.
    /// </summary>
    static BoxCollider2D Player()
    {
        BoxCollider2D player = Body("Player");
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<Platformer2DUserControl>();
        return player;
    }

    /// <summary>
    /// Sets a starting velocity on a kinematic body so the tests can read exactly what a stream or
    /// launcher adds to it.
    /// </summary>
    static Rigidbody2D Kinematic(BoxCollider2D box, float vx, float vy)
    {
        Rigidbody2D body = box.GetComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.velocity = new Vector2(vx, vy);
        return body;
    }

    /// <summary>
    /// Afterburner and glow share one ParticleSystem. The pad and its timer point at each other,
    /// and the timer's slider sets how long a flight lasts.
    /// </summary>
    static VelocityShooter Pad(float z, float time = 0.4f)
    {
        VelocityShooter pad = Add<VelocityShooter>("Pad");
        pad.transform.eulerAngles = new Vector3(0, 0, z);
        pad.gameObject.AddComponent<BoxCollider2D>();
        pad.afterburner = pad.glow = Add<ParticleSystem>();
        pad.timingVelocity = true;
        VelocityShooterTimer timer = pad.vShooterTimer = Add<VelocityShooterTimer>();
        timer.vShooter = pad;
        timer.vTimerSlider = Slide(time);
        timer.vTimerText = Label();
        timer.tickingClock = Add<AudioSource>();
        return pad;
    }

    static AccelerationStream Stream()
    {
        AccelerationStream stream = Add<AccelerationStream>();
        stream.vShooterScript = Pad(0f);
        return stream;
    }

    /// <summary>
    /// The time slider is fixed at 0.46, so every combined flight is expected to end within the 0.5
    /// s run used below.
    /// </summary>
    static CombinedVelocityAndAcceleration Combined(float v, float a)
    {
        CombinedVelocityAndAcceleration launcher = Add<CombinedVelocityAndAcceleration>();
        launcher.gameObject.AddComponent<BoxCollider2D>();
        launcher.afterburner = launcher.glow = Add<ParticleSystem>();
        launcher.tSlider = Slide(0.46f);
        launcher.timerText = Label();
        launcher.vSlider = Slide(v);
        launcher.VText = Label();
        launcher.aSlider = Slide(a);
        launcher.aText = Label();
        launcher.accelerationSprite = new GameObject("Arrow");
        launcher.tickingClock = Add<AudioSource>();
        return launcher;
    }

    /// <summary>
    /// Bodies are loaded at ballLoadedSpot (3, 4) and the player at loadedSpot (1, 2). The y slider
    /// listener calls VelocityUpdate whenever its value changes.
    /// </summary>
    static ProjectileShooter Cannon(float x, float y)
    {
        ProjectileShooter cannon = Add<ProjectileShooter>("Cannon");
        cannon.loadedSpot = new GameObject().transform;
        cannon.loadedSpot.position = new Vector3(1, 2, 0);
        cannon.ballLoadedSpot = new GameObject().transform;
        cannon.ballLoadedSpot.position = new Vector3(3, 4, 0);
        cannon.loadingSound = cannon.firingSound = Add<AudioSource>();
        cannon.cannonParent = new GameObject().transform;
        cannon.projectileCanvas = Add<Canvas>();
        cannon.flare = Add<ParticleSystem>();
        cannon.xSlider = Slide(x);
        cannon.ySlider = Slide(y);
        cannon.xText = cannon.yText = Label();
        cannon.ySlider.onValueChanged.AddListener(v => cannon.VelocityUpdate());
        return cannon;
    }

    [Fact]
    public void APadFliesABodyAlongItsRightAxis()
    {
        VelocityShooter pad = null;
        VelocitySlider speed = null;
        Host.Build(() =>
        {
            // Turning the pad 90 degrees points its right axis up, so the launch shows up on the
            // body's y velocity.
            pad = Pad(90f, 0.44f);
            speed = Add<VelocitySlider>();
            speed.vShooter = pad;
            speed.decimals = 1;
            speed.vSlider = Slide(3.46f);
            speed.vText = Label();
        });
        Host.Frame();
        // With decimals set to 1, the slider value 3.46 reads "3.5 m/s". The glow takes the
        // unrounded 3.46, while the body below flies at the rounded 3.5.
        Assert.Equal("3.5 m/s", speed.vText.text);
        Assert.Equal(3.46f, pad.glow.main.startSpeed);

        BoxCollider2D box = Body("Moveable");
        Rigidbody2D body = box.GetComponent<Rigidbody2D>();
        Enter(pad, box);
        Assert.True(body.isKinematic);
        Assert.Equal(3.5f, body.velocity.y, 4);
        Assert.False(pad.vShooterTimer.vTimerSlider.interactable);
        Assert.True(pad.vShooterTimer.tickingClock.isPlaying);

        // For the flight to be over after 0.42 s, the timer set from the 0.44 slider must end it
        // within that time.
        Host.Run(0.42f);
        Assert.False(body.isKinematic);
        Assert.Equal(0f, body.velocity.magnitude);
        Assert.True(pad.vShooterTimer.vTimerSlider.interactable);
        Assert.False(pad.vShooterTimer.tickingClock.isPlaying);

        // Destroying the body mid-flight must clear isFlying and unlock the timer slider, without
        // any catcher involved.
        Enter(pad, box);
        Object.Destroy(box.gameObject);
        Host.Frame();
        Assert.False(pad.isFlying);
        Assert.True(pad.vShooterTimer.vTimerSlider.interactable);
    }

    [Fact]
    public void APlayerFliesWithoutControlsUntilACatcherFreesIt()
    {
        VelocityShooter pad = null;
        VelocityCatcher catcher = null;
        Host.Build(() =>
        {
            pad = Pad(30f);
            catcher = Add<VelocityCatcher>();
            catcher.vShooterScript = pad;
            catcher.vShooterTimerScript = pad.vShooterTimer;
            catcher.connectedToTimer = true;
            catcher.freezeVelocity = true;
        });
        Host.Frame();
        BoxCollider2D crate = Body("Moveable");
        // A pad with a velocity of 0 leaves the crate dynamic, meaning no flight starts.
        pad.velocity = 0;
        Enter(pad, crate);
        Assert.False(crate.GetComponent<Rigidbody2D>().isKinematic);
        pad.velocity = 5;
        BoxCollider2D player = Player();
        Enter(pad, player);
        Assert.False(player.GetComponent<Platformer2DUserControl>().enabled);
        // The player is turned to the pad's 30 degrees and loses its controls while flying.
        Assert.Equal(Quaternion.Euler(0, 0, 30), player.transform.rotation);

        BoxCollider2D laser = Body("Laser");
        Rigidbody2D beam = Kinematic(laser, 1, 0);
        // The catcher ignores a Laser: the laser keeps its velocity and the pad stays in flight.
        Enter(catcher, laser);
        Assert.Equal(1f, beam.velocity.x);
        Assert.True(pad.isFlying);

        // Catching the player restores its controls and upright rotation, ends the flight and
        // unlocks the timer.
        Enter(catcher, player);
        Assert.True(player.GetComponent<Platformer2DUserControl>().enabled);
        Assert.Equal(Quaternion.identity, player.transform.rotation);
        Assert.False(pad.isFlying);
        Assert.True(pad.vShooterTimer.vTimerSlider.interactable);
    }

    [Fact]
    public void AStreamSpeedsABodyForTheSetTime()
    {
        AccelerationStream stream = null;
        AccelerationSlider slider = null;
        AccelerationSliderTimer timer = null;
        Host.Build(() =>
        {
            stream = Stream();
            stream.timingAcceleration = true;
            slider = Add<AccelerationSlider>();
            slider.accelerationStreamScript = stream;
            slider.decimals = 1;
            slider.aSlider = Slide(1.26f);
            slider.aText = Label();
            slider.accelerationSprites = new[] { new GameObject("Arrow") };
            timer = stream.aSliderTimerScript = Add<AccelerationSliderTimer>();
            timer.aStreamScript = stream;
            timer.aTimerSlider = Slide(0.26f);
            timer.aTimerText = Label();
            timer.tickingClock = Add<AudioSource>();
        });
        Host.Frame();
        // The value 1.26 reads "1.3" with the squared-units markup. The arrow of an unturned
        // stream is expected at -90 degrees.
        Assert.Equal("1.3 m/s<sup>2</sup>", slider.aText.text);
        Assert.Equal(Quaternion.Euler(0, 0, -90), slider.accelerationSprites[0].transform.localRotation);

        BoxCollider2D box = Body("Moveable");
        Rigidbody2D body = Kinematic(box, -3, 0);
        Enter(stream, box);
        Assert.False(timer.aTimerSlider.interactable);
        Assert.True(timer.tickingClock.isPlaying);
        // One 0.04 s frame at 1.3 along +x gives -3 + 0.052 = -2.948.
        Host.Frame(0.04f);
        Assert.Equal(-2.948f, body.velocity.x, 4);
        // The stream's pad collider is switched off while the stream accelerates.
        Assert.False(stream.vShooterScript.velocityCollider.enabled);

        // The final velocity -2.584 is -3 + 0.416, which is 1.3 over 0.32 s. That means the
        // acceleration stopped after eight 0.04 s frames, before the 0.4 s run was over.
        Host.Run(0.4f, 0.04f);
        Assert.False(stream.isAccelerating);
        Assert.Equal(-2.584f, body.velocity.x, 3);
        Assert.True(timer.aTimerSlider.interactable);
        Assert.False(timer.tickingClock.isPlaying);
        Assert.True(stream.vShooterScript.velocityCollider.enabled);

        // A joined catcher ends the next run early.
        VelocityCatcher catcher = Add<VelocityCatcher>();
        catcher.AccelerationStreamScript = stream;
        catcher.connectedToAcceleration = true;
        Enter(stream, box);
        Host.Frame(0.04f);
        Assert.False(stream.vShooterScript.velocityCollider.enabled);
        // Entering the joined catcher stops the acceleration, unlocks the timer slider, silences
        // the clock and re-enables the pad collider.
        Enter(catcher, box);
        Host.Frame(0.04f);
        Assert.False(stream.isAccelerating);
        Assert.True(timer.aTimerSlider.interactable);
        Assert.False(timer.tickingClock.isPlaying);
        Assert.True(stream.vShooterScript.velocityCollider.enabled);

        // A stream without a pad speeds a body as well.
        AccelerationStream bare = Add<AccelerationStream>();
        bare.acceleration = 1;
        BoxCollider2D crate = Body("Moveable");
        Rigidbody2D crateBody = Kinematic(crate, 2, 0);
        Enter(bare, crate);
        Host.Frame(0.04f);
        // A stream with no pad adds 1 × 0.04 to the starting 2, giving 2.04.
        Assert.Equal(2.04f, crateBody.velocity.x, 4);
    }

    [Fact]
    public void ACombinedLauncherFliesThePlayer()
    {
        CombinedVelocityAndAcceleration launcher = null;
        Host.Build(() =>
        {
            // The velocity 3.6 reads "4 m/s", which is shown with no decimals. The acceleration
            // -1.04 reads "-1.0". The 180-degree turn points the launch along -x.
            launcher = Combined(3.6f, -1.04f);
            launcher.timingVelocity = true;
            launcher.transform.eulerAngles = new Vector3(0, 0, 180);
        });
        Host.Frame();
        Assert.Equal("4 m/s", launcher.VText.text);
        Assert.Equal("-1.0 m/s<sup>2</sup>", launcher.aText.text);

        BoxCollider2D player = Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Enter(launcher, player);
        Assert.True(body.isKinematic);
        Assert.False(launcher.GetComponent<BoxCollider2D>().enabled);
        Assert.False(player.GetComponent<Platformer2DUserControl>().enabled);
        Assert.False(launcher.tSlider.interactable || launcher.aSlider.interactable);
        Host.Frame();
        // The value 3.98 is the shown 4 less 1.0 m/s² over one default frame (a 0.02 s step, the
        // same one that gives 0.04 in the stopper test), made negative by the 180-degree turn.
        Assert.Equal(-3.98f, body.velocity.x, 4);

        Host.Run(0.5f);
        Assert.False(body.isKinematic);
        Assert.Equal(0f, body.velocity.magnitude);
        Assert.True(player.GetComponent<Platformer2DUserControl>().enabled);
        Assert.True(launcher.GetComponent<BoxCollider2D>().enabled);
        // After the flight, the afterburner speed is expected to match the rounded 4 shown on the
        // label, not the raw 3.6.
        Assert.Equal(4f, launcher.afterburner.main.startSpeed);
        Assert.True(launcher.tSlider.interactable && launcher.aSlider.interactable);
    }

    [Fact]
    public void ATimedPickupLaunchLocksTheTimeSliderAndTicks()
    {
        CombinedVelocityAndAcceleration launcher = null;
        Host.Build(() =>
        {
            launcher = Combined(3f, 0f);
            launcher.timingVelocity = true;
        });
        Host.Frame();
        BoxCollider2D box = Body("Pickupable");
        box.gameObject.AddComponent<PickupObject>();
        // A Pickupable body with PickupObject starts a timed flight just like the player: it locks
        // both sliders, ticks and disables the collider.
        Enter(launcher, box);
        Assert.True(launcher.isFlying);
        Assert.False(launcher.tSlider.interactable || launcher.aSlider.interactable);
        Assert.True(launcher.tickingClock.isPlaying);
        Assert.False(launcher.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void AStopperHoldsAStillLaunchUntilCaught()
    {
        CombinedVelocityAndAcceleration launcher = null;
        AccelerationStopper stopper = null;
        VelocityCatcher catcher = null;
        Host.Build(() =>
        {
            launcher = Combined(0f, 2f);
            stopper = Add<AccelerationStopper>();
            stopper.CombinedVAndAScript = launcher;
            catcher = Add<VelocityCatcher>();
            catcher.CombinedVelAndAccScript = launcher;
            catcher.connectedToCombinedShooter = true;
        });
        Host.Frame();
        // With a velocity of 0, the player is not launched, but a Moveable body below is.
        Enter(launcher, Player());
        Assert.False(launcher.isFlying);

        BoxCollider2D box = Body("Moveable");
        Rigidbody2D body = box.GetComponent<Rigidbody2D>();
        Enter(launcher, box);
        Host.Frame();
        // Acceleration 2 over one 0.02 s frame gives 0.04 along x.
        Assert.Equal(0.04f, body.velocity.x, 4);
        Enter(stopper, box);
        // The stopper zeroes the launcher's acceleration mid-flight. The catcher then ends the
        // flight and puts back the 2.
        Assert.Equal(0f, launcher.acceleration);

        Enter(catcher, box);
        Assert.False(launcher.isFlying);
        Assert.Equal(2f, launcher.acceleration);

        // With catchingFreeFall set, the stopper instead makes the body kinematic.
        stopper.catchingFreeFall = true;
        Enter(stopper, box);
        Assert.True(body.isKinematic);
    }

    [Fact]
    public void ACannonFiresWithTheSliderVelocities()
    {
        Open(2);
        ProjectileShooter cannon = null;
        ProjectileCatcher catcher = null;
        Host.Build(() =>
        {
            cannon = Cannon(3.04f, 3f);
            cannon.projectileGravityScale = 2;
            catcher = Add<ProjectileCatcher>();
            catcher.PSScript = cannon;
        });
        Host.Frame();
        // The y slider at 3 reads "3.0 m/s". The x slider at 3.04 shares that same label.
        Assert.Equal("3.0 m/s", cannon.yText.text);

        BoxCollider2D box = Body("Moveable");
        Rigidbody2D body = box.GetComponent<Rigidbody2D>();
        // Loading places the body at ballLoadedSpot, gives it projectileGravityScale and tilts it
        // -45 degrees.
        Enter(cannon, box);
        Assert.Equal(new Vector3(3, 4, 0), box.transform.position);
        Assert.Equal(2f, body.gravityScale);
        Assert.Equal(Quaternion.Euler(0, 0, -45), box.transform.rotation);

        box.transform.position = Vector3.zero;
        // Changing the y slider runs VelocityUpdate through the listener, which moves the body
        // back to the loaded spot and re-aims both the body and the cannon parent.
        cannon.ySlider.value = -3f;
        Assert.Equal(new Vector3(3, 4, 0), box.transform.position);
        Assert.Equal(Quaternion.Euler(0, 0, -135), box.transform.rotation);
        Assert.Equal(Quaternion.Euler(45, 90, 0), cannon.cannonParent.rotation);

        // Firing happens on OnMouseDown: the body gets the y velocity and turns dynamic, and the
        // cannon parent and canvas are hidden.
        cannon.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(-3f, body.velocity.y);
        Assert.False(body.isKinematic);
        Assert.False(cannon.cannonParent.gameObject.activeSelf);
        Assert.False(cannon.projectileCanvas.enabled);

        // The catcher ignores a body that was not fired. Only the fired body brings the canvas
        // back and resets its gravity and rotation.
        Enter(catcher, Body("Moveable"));
        Assert.False(cannon.projectileCanvas.enabled);
        Enter(catcher, box);
        Assert.True(cannon.projectileCanvas.enabled);
        Assert.Equal(1f, body.gravityScale);
        Assert.Equal(Quaternion.identity, box.transform.rotation);
    }

    [Fact]
    public void APlayerRollsFromTheCannon()
    {
        Open(2);
        Host.Run(6f);
        ProjectileShooter cannon = null;
        Host.Build(() => cannon = Cannon(0f, 2f));
        Host.Frame();
        GameObject player = GameObject.FindWithTag("Player");
        CircleCollider2D circle = player.GetComponent<CircleCollider2D>();
        float radius = circle.radius;
        // The player is loaded first, so the box that enters after it is refused and stays
        // dynamic.
        Enter(cannon, player.GetComponent<BoxCollider2D>());
        BoxCollider2D box = Body("Moveable");
        Enter(cannon, box);
        Assert.False(box.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(new Vector3(1, 2, 0), player.transform.position);
        Assert.False(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);

        cannon.gameObject.SendMessage("OnMouseDown");
        // While the player rolls out of the cannon, its box collider is off and its circle
        // collider shrinks to 0.28.
        Assert.False(player.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0.28f, circle.radius);

        // The alarm sequence shows the cannon again, restores the saved radius and gives back the
        // controls.
        player.GetComponent<Manager>().AlarmSequence();
        Host.Frame();
        Assert.True(cannon.cannonParent.gameObject.activeSelf);
        Assert.Equal(radius, circle.radius);
        Assert.True(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);
        Enter(cannon, box);
        Assert.False(box.GetComponent<Rigidbody2D>().isKinematic);
    }
}
