/*
 * Drives narration triggers in scene 2. Level opens the scene, lets six seconds pass and returns
 * the NarrationManager singleton, whose text, speaker and audio fields the tests watch. Triggers
 * are added in Host.Build with their phrases, and time is advanced with Host.Run so each assertion
 * lands just before or just after a delay. A ChainLink lets one trigger enable another. Controls
 * reports whether the player's character accepts input, which phrases can switch off and on.
 */
using Narrate;
using StandIn;
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class NarrationTests : GameTest
{
    static NarrationManager Level()
    {
        Open(2);
        Host.Run(6);
        return NarrationManager.narrationManagerInstance;
    }

    static bool Controls()
    {
        return GameObject.FindWithTag("Player").GetComponent<PlatformerCharacter2D>().allowPlayerControls;
    }

    [Fact]
    public void ATimedNarrationPlaysItsPhrasesThenUnlocksTheNextTrigger()
    {
        NarrationManager m = Level();
        TimerNarrationTrigger timer = null;
        ProximityNarrationTrigger next = null;
        Host.Build(() =>
        {
            next = Add<ProximityNarrationTrigger>();
            next.enabled = false;
            next.phrases = new[] { new Phrase { text = "Hi", duration = 1 } };
            timer = Add<TimerNarrationTrigger>();
            timer.time = 1;
            timer.chainLink = new ChainLink { toUnlock = next };
            // The third phrase has neither text nor audio, so HasSomethingToPlay is false for it.
            // The test expects it to be skipped: controls stay on even though the phrase sets
            // disablePlayer.
            timer.phrases = new[]
            {
                new Phrase { text = "One", speaker = "Ada", duration = 2, disablePlayer = true },
                new Phrase { text = "Two", responseRequired = true, enablePlayer = true },
                new Phrase { disablePlayer = true },
            };
        });
        // The timer waits one second. At 0.9 s nothing is shown, at 1.1 s the first phrase appears
        // with its speaker, and after its 2 s duration the second phrase follows.
        Host.Run(0.9f);
        Assert.Empty(m.narrationText.text);
        Host.Run(0.2f);
        Assert.Equal("One", m.narrationText.text);
        Assert.Equal("Ada", m.speakerText.text);
        Assert.False(Controls());
        Host.Run(2);
        Assert.Equal("Two", m.narrationText.text);
        // The second phrase requires a response, so it stays up past a second until Space is
        // pressed. That hides both texts and, through enablePlayer, gives control back.
        Host.Run(1);
        Assert.True(m.narrationText.enabled);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.False(m.narrationText.enabled || m.speakerText.enabled);
        Assert.True(Controls());

        Collider2D player = GameObject.FindWithTag("Player").GetComponent<Collider2D>();
        // While the timer is still enabled, the linked trigger stays disabled and the player's
        // entry shows nothing. The test expects disabling the timer to be what enables it.
        Enter(next, player);
        Assert.False(m.narrationText.enabled);
        timer.enabled = false;
        Assert.True(next.enabled);
        // A Moveable body does not set it off but the player does. A second entry after the phrase
        // ends shows nothing, so it plays once.
        Enter(next, Body("Moveable"));
        Assert.False(m.narrationText.enabled);
        Enter(next, player);
        Assert.Equal("Hi", m.narrationText.text);
        Host.Run(1.1f);
        Enter(next, player);
        Assert.False(m.narrationText.enabled);
    }

    [Fact]
    public void AnOnEnableTriggerPlaysOnceAfterItsTimeOnAFreshStartOnly()
    {
        NarrationManager m = Level();
        // With checkpointNumber 0, the trigger is expected to be gone within one frame; Unity's
        // overloaded == reports a destroyed component as null. With -1 it stays and plays.
        SpawnPlayer.spawnPlayerInstance.checkpointNumber = 0;
        OnEnableNarrationTrigger trigger = Add<OnEnableNarrationTrigger>();
        Host.Frame();
        Assert.True(trigger == null);

        SpawnPlayer.spawnPlayerInstance.checkpointNumber = -1;
        trigger = Add<OnEnableNarrationTrigger>();
        trigger.DisableCharacterScript = GameObject.Find("MobileControls").GetComponent<DisableCharacter>();
        trigger.timeNeeded = 1;
        trigger.phrases = new[] { new Phrase { text = "Go", duration = 5 } };
        Host.Run(0.9f);
        Assert.Empty(m.narrationText.text);
        Host.Run(0.2f);
        Assert.Equal("Go", m.narrationText.text);
        Assert.False(Controls());
        // The phrase lasts 5 s, yet calling CharacterEnable on the linked DisableCharacter is
        // expected to return control within a second.
        trigger.DisableCharacterScript.CharacterEnable();
        Host.Run(1);
        Assert.True(Controls());
    }

    [Fact]
    public void ADisabledTimerWaitsAnewAndADestroyLinkUnlocksOnlyOnDestroy()
    {
        NarrationManager m = Level();
        TimerNarrationTrigger timer = null;
        ProximityNarrationTrigger next = null;
        Host.Build(() =>
        {
            next = Add<ProximityNarrationTrigger>();
            next.enabled = false;
            timer = Add<TimerNarrationTrigger>();
            timer.time = 1;
            timer.chainLink = new ChainLink { toUnlock = next, unlockOn = ChainLink.UnlockOn.Destroy };
            // The clip has 100 samples at 100 Hz, so it lasts one second. That is why playback and
            // text are expected to have ended after the later Host.Run(1).
            timer.phrases = new[] { new Phrase { audio = AudioClip.Create("a", 100, 1, 100, false) } };
        });
        // Disabling at 0.5 s and re-enabling restarts the wait. Nothing plays 0.9 s after
        // re-enabling and the clip starts by 1.1 s, so the earlier half second is not kept.
        // Because this link unlocks on Destroy, next also stays disabled.
        Host.Run(0.5f);
        timer.enabled = false;
        Host.Run(0.9f);
        Assert.False(m.narrationAudio.isPlaying);
        timer.enabled = true;
        Host.Run(0.9f);
        Assert.False(m.narrationAudio.isPlaying || next.enabled);
        Host.Run(0.2f);
        Assert.True(m.narrationAudio.isPlaying && m.narrationText.enabled);
        Host.Run(1);
        Assert.False(m.narrationAudio.isPlaying || m.narrationText.enabled);
        // Object.Destroy takes effect at the end of the frame, hence the Frame before checking
        // that next was unlocked.
        Object.Destroy(timer.gameObject);
        Host.Frame();
        Assert.True(next.enabled);
    }

    [Theory]
    [InlineData(null, false)]
    [InlineData(" ", true)]
    public void APhraseWithoutAudioNeedsText(string text, bool plays)
    {
        // A null text with no audio leaves nothing to play, while a single space counts as text.
        Assert.Equal(plays, new Phrase { text = text }.HasSomethingToPlay());
    }
}
