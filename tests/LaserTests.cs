/*
 * Checks the laser scripts: spawning, turning, hitting catchers and movable bodies, matching
 * velocities between spawners, beam holders, blinking, smoke visibility, and the randomizers and
 * slider saver that share the level setup. Lasers come from prefabs made with Host.Prefab, and
 * spawners are wired inside Host.Build. Tests that need a Player with a Manager, or a SpawnPlayer,
 * call Open first, because those come from the registered scenes.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaserTests : GameTest
{
    /// <summary>
    /// The prefab is tagged Laser so FindGameObjectsWithTag can count the live copies. It carries
    /// the body, renderer, collider and LaserCollision that the hit tests read.
    /// </summary>
    static GameObject Laser(string name)
    {
        return Host.Prefab(() =>
        {
            GameObject laser = new GameObject(name) { tag = "Laser" };
            laser.AddComponent<Rigidbody2D>();
            laser.AddComponent<SpriteRenderer>();
            laser.AddComponent<BoxCollider2D>();
            laser.AddComponent<LaserCollision>();
            return laser;
        });
    }

    /// <summary>
    /// Each spawner fires its own named laser prefab from its own position, so its clones can be
    /// found by the name plus "(Clone)".
    /// </summary>
    static LaserSpawner Spawner(string name)
    {
        LaserSpawner spawner = Add<LaserSpawner>(name);
        spawner.tag = "LaserSpawner";
        spawner.laser = Laser(name + "Laser");
        spawner.spawnLocation = spawner.transform;
        return spawner;
    }

    [Fact]
    public void SpawnedLasersTurnAlarmAndVanishAtACatcher()
    {
        // Scene 2 supplies the Player whose Manager records the alarm checked at the end.
        Open(2);
        ChangeLaserVelocity turn = null;
        Host.Build(() =>
        {
            LaserSpawner spawner = Spawner("S");
            spawner.transform.localScale = new Vector3(1, 2, 1);
            spawner.velocity = 10;
            spawner.fireRate = 0.5f;
            turn = Add<ChangeLaserVelocity>();
            turn.approxVelocity = 4;
        });
        Host.Frame();
        GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("Laser"));
        // A spawner scaled 2 on y is expected to give its laser a y scale of 2.8.
        Assert.Equal(2.8f, first.transform.localScale.y);
        Rigidbody2D body = first.GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(10, 0), body.velocity);
        // The turning zone replaces the laser's speed of 10 with its approxVelocity of 4, still
        // along x.
        Enter(turn, first.GetComponent<BoxCollider2D>());
        Assert.Equal(new Vector2(4, 0), body.velocity);
        // Waiting 0.6 s, which is longer than the fire rate of 0.5, yields a second laser.
        Host.Run(0.6f);
        GameObject second = GameObject.FindGameObjectsWithTag("Laser")[1];
        Enter(first.GetComponent<LaserCollision>(), Body("LaserCatcher"));
        Host.Frame();
        // A destroyed object compares equal to null, so this confirms that the catcher removed the
        // first laser.
        Assert.True(first == null);

        // A hit on a Moveable body hides the laser rather than destroying it, and it raises the
        // player's alarm.
        Enter(second.GetComponent<LaserCollision>(), Body("Moveable"));
        Assert.False(second.GetComponent<Renderer>().enabled);
        Assert.True(GameObject.FindWithTag("Player").GetComponent<Manager>().alarmTriggered);
    }

    /// <summary>
    /// Case 1: a body 0.05 off the laser speed refunds one respawn (-1). Case 2: a body 0.2 off
    /// refunds nothing. Case 3: an alarm already raised blocks the refund, even at exactly the same
    /// speed.
    /// </summary>
    [Theory]
    [InlineData(0.05f, false, -1)]
    [InlineData(0.2f, false, 0)]
    [InlineData(0f, true, 0)]
    public void MatchedSpeedsShareAVelocityAndRefundARespawn(float offset, bool alarm, int respawns)
    {
        Open(0);
        LaserSpawner source = null, matcher = null;
        Host.Build(() =>
        {
            Scenes.Level();
            matcher = Spawner("Matcher");
            matcher.approxVelocity = 100;
            matcher.optimizingFireRate = true;
            LaserMatchVelocity match = matcher.gameObject.AddComponent<LaserMatchVelocity>();
            match.ThisLaserSpawnerScript = matcher;
            source = match.ThatLaserSpawnerScript = Spawner("Source");
            source.velocityMatch = true;
        });
        SpawnPlayer spawn = SpawnPlayer.spawnPlayerInstance;
        // Sizing the arrays to 3 before the first frame leaves one more slot than there are
        // spawners, and that spare slot must stay 0.
        spawn.velocity = new int[3];
        spawn.laserSpawnerNames = new string[3];
        Host.Frame();
        int v = source.velocity;
        Assert.Equal(new[] { v, v, 0 }, spawn.velocity);
        // The matcher's fire rate is expected to be 3 divided by the shared speed. For example, a
        // speed of 6 gives 0.5 s.
        Assert.Equal(3f / v, matcher.fireRate, 1e-4);

        GameObject.FindWithTag("Player").GetComponent<Manager>().alarmTriggered = alarm;
        BoxCollider2D box = Body("Moveable");
        box.GetComponent<Rigidbody2D>().velocity = new Vector2(0, v + offset);
        Enter(GameObject.Find("SourceLaser(Clone)").GetComponent<LaserCollision>(), box);
        Assert.Equal(respawns, spawn.numberOfRespawns);

        // MatchThatVelocity copies the source's current speed, so a later change to 7 reaches the
        // matcher only through this call.
        source.velocity = 7;
        matcher.GetComponent<LaserMatchVelocity>().MatchThatVelocity();
        Assert.Equal(7, matcher.velocity);

        // A reload restores the saved speeds, though the arrays are longer than the spawners.
        spawn.firstSpawn = false;
        spawn.SetVelocities();
        Assert.Equal(v, source.velocity);
    }

    [Fact]
    public void AHolderSpansItsBeamAndOscillatingLasersBlink()
    {
        Host.Build(() =>
        {
            LaserHolder holder = Add<LaserHolder>();
            holder.laser = Laser("Beam");
            holder.holder1 = new GameObject();
            holder.holder2 = new GameObject();
            holder.holder2.transform.position = new Vector3(0, -5, 0);
            OscillatingLasers blink = Add<OscillatingLasers>();
            blink.onTimes = new[] { 1f };
            blink.offTimes = new[] { 0.5f };
            holder.laserParent = blink.gameObject;
        });
        GameObject beam = GameObject.Find("Beam(Clone)");
        // The holders sit at y 0 and y -5, so the beam is expected at the midpoint, y -2.5.
        Assert.Equal(new Vector3(0, -2.5f, 0), beam.transform.position);
        Assert.Equal(7, beam.transform.localScale.y, 1e-4);
        // With 1 s on and 0.5 s off, the beam is inactive at 1.1 s and active again at 1.6 s.
        Host.Run(1.1f);
        Assert.False(beam.activeSelf);
        Host.Run(0.5f);
        Assert.True(beam.activeSelf);
    }

    [Fact]
    public void SmokeLasersShowOnlyWhenVisible()
    {
        SmokeLasers smoke = null;
        Host.Build(() =>
        {
            smoke = Add<SmokeLasers>();
            SmokeLaserSpawner spawner = Add<SmokeLaserSpawner>();
            spawner.SL = smoke;
            spawner.laserParent = smoke.gameObject;
            spawner.laser = Laser("Laser");
            spawner.spawnLocation = spawner.transform;
            spawner.fireRate = 1;
            spawner.velocityRange = 0;
        });
        Host.Frame();
        GameObject first = GameObject.Find("Laser(Clone)");
        Assert.Equal(new Vector2(10, 0), first.GetComponent<Rigidbody2D>().velocity);
        // A smoke-spawned laser moves at 10 along x (velocityRange is 0) but stays hidden until
        // LasersVisible is called.
        Assert.False(first.GetComponent<Renderer>().enabled);

        Object.Destroy(first);
        Host.Frame();
        smoke.LasersVisible();
        Host.Run(1.1f);
        // After LasersVisible, the next spawn at a fire rate of 1 s is the only laser, and it
        // shows.
        Assert.Single(GameObject.FindGameObjectsWithTag("Laser"));
        Assert.All(GameObject.FindGameObjectsWithTag("Laser"), l => Assert.True(l.GetComponent<Renderer>().enabled));
    }

    [Fact]
    public void RandomizersStayInRangeAndOneSliderSaverLasts()
    {
        Slider slider = null;
        MapSizeRandomization map = null;
        SliderSaver saver = null, copy = null;
        Host.Build(() =>
        {
            SliderRandomization random = Add<SliderRandomization>();
            random.slider = new[] { slider = Add<Slider>() };
            random.decimals = new[] { 1 };
            random.minValue = new[] { 1f };
            random.maxValue = new[] { 2f };
            map = Add<MapSizeRandomization>();
            map.maximumX = 50;
            map.shrinkRange = 4;
            map.rightParent = new GameObject().transform;
            map.leftParent = new GameObject().transform;
            saver = Add<SliderSaver>();
            copy = Add<SliderSaver>();
        });
        Assert.InRange(slider.value, 1f, 2f);
        // Rounding to 1 decimal must leave the value unchanged. For example, 1.37 would fail
        // because it rounds to 1.4.
        Assert.Equal(Mathf.Round(slider.value * 10) / 10, slider.value);
        float x = map.rightParent.localPosition.x;
        // With maximumX 50 and shrinkRange 4, the right edge lands between 46 and 50, and the left
        // edge mirrors it.
        Assert.InRange(x, 46f, 50f);
        Assert.Equal(-x, map.leftParent.localPosition.x);

        // Loading the menu keeps the first SliderSaver as the instance. The second one is
        // destroyed, which is why copy compares equal to null.
        Open(0);
        Assert.Same(saver, SliderSaver.sliderSaverInstance);
        Assert.True(saver != null && copy == null);
    }
}
