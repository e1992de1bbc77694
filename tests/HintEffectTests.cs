/*
 * Checks the instruction hint scripts and several small effect scripts by wiring their components
 * by hand, stepping frames through Host and reading the resulting state. The hint test follows one
 * timeline: press inputs, let time pass, then check each hint's alpha and whether it is still
 * active. The effects test checks the state after the first frame, then after the second, then
 * after Extinguish calls.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using Xunit;

public class HintEffectTests : GameTest
{
    [Fact]
    public void HintsFadeAfterTheirTriggerOrStartHidden()
    {
        GameObject spawn = new GameObject();
        // The SpawnPlayer sits on an inactive object, so it only fills
        // SpawnPlayer.spawnPlayerInstance for the hints and takes no part in frames of its own.
        spawn.SetActive(false);
        SpawnPlayer.spawnPlayerInstance = spawn.AddComponent<SpawnPlayer>();
        InstructionTextRemoval jump = Add<InstructionTextRemoval>();
        jump.buttonTrigger = true;
        jump.button = "Jump";
        jump.instructionsText = Add<Text>();
        jump.instructions = jump.instructionsText.gameObject;
        OverviewReminderRemoval reminder = Add<OverviewReminderRemoval>();
        reminder.instructionsText = Add<Text>();
        reminder.instructions = reminder.instructionsText.gameObject;
        InstructionTextRemoval seen = Add<InstructionTextRemoval>();
        seen.instructionsText = Add<Text>();
        seen.instructions = seen.instructionsText.gameObject;
        // With a checkpoint cutoff of -1, this hint is expected to be hidden after the very first
        // frame, before any input.
        seen.checkPointCutOff = -1;
        ChangeInstructions change = Add<ChangeInstructions>();
        change.instructions = Add<Text>();
        change.secondInstructionsL1 = "Jump";
        change.secondInstructionsL2 = "now";
        Host.Frame();
        Assert.False(seen.instructions.activeSelf);

        // The held Jump button plus two Z presses start the jump hint's fade. One second later its
        // alpha should be about 0.5, compared to one decimal. The reminder has not been triggered,
        // so it stays fully opaque.
        Host.PressButton("Jump");
        for (int i = 0; i < 2; i++)
        {
            Host.Press(KeyCode.Z);
            Host.Frame();
        }
        Host.Run(1f);
        Assert.Equal(0.5f, jump.instructionsText.color.a, 1);
        Assert.Equal(1f, reminder.instructionsText.color.a);
        // A third Z press plus 4.1 s more must leave both hints deactivated, not just transparent.
        Host.Press(KeyCode.Z);
        Host.Run(4.1f);
        Assert.False(jump.instructions.activeSelf);
        Assert.False(reminder.instructions.activeSelf);

        // ChangeText puts the two lines together with a newline between them.
        change.ChangeText();
        Assert.Equal("Jump\nnow", change.instructions.text);
    }

    [Fact]
    public void EffectsFlickerPushBodiesStopAndSort()
    {
        FireLight fire = Add<Light>().gameObject.AddComponent<FireLight>();
        ParticleSystemMultiplier blast = Add<ParticleSystemMultiplier>();
        blast.multiplier = 2;
        blast.gameObject.AddComponent<ExplosionPhysicsForce>();
        // near sits 10 units from the blast and far sits 21 units away. Only near is expected to
        // be pushed.
        Rigidbody near = Add<Rigidbody>();
        near.transform.position = new Vector3(10, 0, 0);
        near.gameObject.AddComponent<Collider>();
        near.gameObject.AddComponent<Collider>();
        Rigidbody far = Add<Rigidbody>();
        far.transform.position = new Vector3(21, 0, 0);
        far.gameObject.AddComponent<Collider>();
        ExtinguishableParticleSystem smoke = Add<ParticleSystem>().gameObject.AddComponent<ExtinguishableParticleSystem>();
        ParticleSystem child = Add<ParticleSystem>();
        child.transform.SetParent(smoke.transform);
        SetSortingLayer sorting = Add<SpriteRenderer>().gameObject.AddComponent<SetSortingLayer>();
        sorting.sortingLayerName = "Front";
        sorting.sortingOrder = 3;
        Host.Frame();

        Light light = fire.GetComponent<Light>();
        Assert.InRange(light.intensity, 0f, 2f);
        Assert.InRange(fire.transform.localPosition.y, 0.5f, 1.5f);
        // The push is absent after the first frame and only shows on the second, with a speed of
        // 4.
        Assert.Equal(Vector3.zero, near.velocity);
        Host.Frame();
        Assert.Equal(4f, near.velocity.magnitude, 3);
        Assert.Equal(Vector3.zero, far.velocity);

        fire.Extinguish();
        Assert.False(light.enabled);

        // Extinguish must also stop emission on the child system parented under the smoke object,
        // not only on its own ParticleSystem.
        smoke.Extinguish();
        Assert.False(smoke.GetComponent<ParticleSystem>().emission.enabled);
        Assert.False(child.emission.enabled);
        Assert.Equal("Front", sorting.GetComponent<Renderer>().sortingLayerName);
        Assert.Equal(3, sorting.GetComponent<Renderer>().sortingOrder);
    }
}
