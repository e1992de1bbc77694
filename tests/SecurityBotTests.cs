/*
 * Drives a security bot's patrol through the host clock and checks how a kill and an alarm change
 * it. Level builds one bot with a body, a light, sounds, a respawn helper and one alarm collider,
 * plus a kill collider and a tagged spot light. It then runs one frame so the patrol has begun,
 * and the tests read the body's velocity and the light state after set runs of time.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class SecurityBotTests : GameTest
{
    SecurityBot bot;
    KillBotCollider kill;
    Light spot;
    Rigidbody2D body;

    void Level()
    {
        Open(0);
        Host.Build(() =>
        {
            Scenes.Level();
            bot = Add<SecurityBot>();
            bot.tag = "SecurityBot";
            bot.bot = new GameObject();
            bot.bot.transform.position = new Vector3(5, 0, 0);
            body = bot.bot.AddComponent<Rigidbody2D>();
            bot.bot.AddComponent<BoxCollider2D>().isTrigger = true;
            bot.bot.AddComponent<Animator>();
            bot.lights = new[] { bot.bot.AddComponent<Light>() };
            bot.destroySound = bot.botNoise = bot.gameObject.AddComponent<AudioSource>();
            bot.triggeredColor = Color.red;
            bot.inMotion = bot.rejuvinating = true;
            bot.botVelocity = 2;
            bot.botVelocityDuration = 1;
            bot.botPauseVelocity = 0.5f;
            bot.SecurityBotRejuvinateScript = bot.gameObject.AddComponent<SecurityBotRejuvinate>();
            bot.SecurityBotRejuvinateScript.SecurityBotScript = bot;
            bot.triggerColliders = new[] { Add<PolygonCollider2D>() };
            kill = Add<KillBotCollider>();
            kill.securityBotScript = bot;
            kill.alarmColliders = new[] { bot.triggerColliders[0].gameObject };
            spot = Add<SpotLightAlarm>().gameObject.AddComponent<Light>();
            spot.tag = "Light";
        });
        Host.Frame();
    }

    [Fact]
    public void AKilledBotBouncesItsToucherAndPatrolsAgainFromItsStart()
    {
        Level();
        // With botVelocity 2, botVelocityDuration 1 and botPauseVelocity 0.5, the expected cycle
        // is 2 units per second outward for about a second, a stop for half a second, then 2 back.
        Assert.Equal(new Vector2(2, 0), body.velocity);
        Host.Run(1.1f);
        Assert.Equal(Vector2.zero, body.velocity);
        Host.Run(0.5f);
        Assert.Equal(new Vector2(-2, 0), body.velocity);
        // Moving the bot to the origin shows that the respawn later returns it to its start at (5,
        // 0, 0), not to where it died.
        bot.bot.transform.position = Vector3.zero;

        BoxCollider2D box = Body("Moveable");
        Enter(kill, box);
        Assert.Equal(new Vector2(0, 15), box.GetComponent<Rigidbody2D>().velocity);
        Assert.False(bot.triggerColliders[0].enabled);
        Assert.Equal(default(Color), bot.lights[0].color);
        // Expected kill timeline: the alarm collider and light colour go at once, the light is off
        // by 0.6 s, the bot is inactive by 5.9 s, and it is back, lit and armed by 6.2 s.
        Host.Run(0.6f);
        Assert.False(bot.lights[0].enabled);
        Host.Run(5.3f);
        Assert.False(bot.bot.activeSelf);
        Host.Run(0.3f);
        Assert.Equal(new Vector3(5, 0, 0), bot.bot.transform.position);
        Assert.True(bot.lights[0].enabled);
        Assert.Equal(Color.white, bot.lights[0].color);
        Assert.True(bot.triggerColliders[0].enabled);
        // Killed on its way back, it still starts the patrol anew: out first, then a pause.
        Assert.Equal(new Vector2(2, 0), body.velocity);
        Host.Run(1.1f);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnAlarmHaltsTheBotAndFlashesTheSpotLight(bool killed)
    {
        Level();
        // The theory runs the alarm on a live bot and on one a player has just killed.
        if (killed)
        {
            Enter(kill, Body("Player"));
        }
        GameObject.FindWithTag("Player").GetComponent<Manager>().AlarmSequence();
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(killed ? default(Color) : Color.red, bot.lights[0].color);
        // Setup made the bot's collider a trigger, so after the alarm it stays a trigger only for
        // the killed bot.
        Assert.Equal(killed, bot.bot.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(Color.red, spot.color);
        Host.Run(0.5f);
        Assert.Equal(Color.white, spot.color);

        // After the alarm, the kill collider no longer bounces what touches it, so the body keeps
        // zero velocity.
        BoxCollider2D box = Body("Moveable");
        Enter(kill, box);
        Assert.Equal(Vector2.zero, box.GetComponent<Rigidbody2D>().velocity);
    }
}
