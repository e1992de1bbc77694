/*
 * Tests the resistor terminal puzzle in scene 2. Terminal builds a CircuitSolver in series or
 * parallel mode with its answer helpers, three resistor images, a colour key and UI fields. It
 * adds a ResistorCollider terminal wired to the scene's OverviewCamera rig, plus a
 * ResistorComputerCamera for the zoom. Entering the terminal takes control from the player and
 * zooms in, and CheckAnswer judges the typed answer. LeaveResistanceTerminal returns control and
 * the camera, and SetResistance hides the computer and slides the door open.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.Cameras;
using Xunit;

public class ResistorTests : GameTest
{
    static CircuitSolver Terminal(bool parallel)
    {
        Open(2);
        Host.Run(6f);
        GameObject.FindWithTag("Player").AddComponent<SwimmerController>();
        OverviewCamera overview = GameObject.Find("OverviewCamera").GetComponent<OverviewCamera>();
        CircuitSolver solver = null;
        Host.Build(() =>
        {
            // Created so the test can check that this named object still exists after the terminal
            // is left.
            new GameObject("OpenMenuButton");
            solver = Add<CircuitSolver>();
            solver.series = !parallel;
            solver.parallel = parallel;
            solver.SeriesAnswerScript = Add<ResistanceAnswerOnlySeries>();
            solver.SeriesAnswerScript.CircuitSolver = solver;
            solver.SeriesAnswerScript.numberOmitted = 1;
            solver.ParallelAnswerScript = Add<ResistanceAnswerOnlyParallel>();
            solver.ParallelAnswerScript.CircuitSolver = solver;
            solver.resistors = new[] { Add<Image>(), Add<Image>(), Add<Image>() };
            // One resistor value of 10 and a red key entry at index 3. In series mode with
            // numberOmitted 1, the test expects an answer of 20 and the third resistor image
            // coloured red.
            solver.resistorValues = new[] { 10 };
            solver.resistorKey = new[] { null, null, null, Add<Image>() };
            solver.resistorKey[3].color = Color.red;
            solver.playerAnswerText = Add<TMP_InputField>();
            solver.responseText = Add<TextMeshProUGUI>();
            solver.executeButton = Add<Button>();
            solver.accomplishmentSound = Add<AudioSource>();
            solver.failSound = Add<AudioSource>();
            solver.moveDoorSound = Add<AudioSource>();

            ResistorCollider terminal = solver.ResistorColliderScript = Add<ResistorCollider>();
            terminal.gameObject.AddComponent<BoxCollider2D>();
            terminal.gameObject.AddComponent<MeshRenderer>();
            // With the terminal at (20, 3), the zoom is expected to move the camera rig to (20, 1,
            // 0).
            terminal.transform.position = new Vector3(20, 3, 0);
            terminal.computer = terminal.gameObject;
            terminal.cameraZoomTarget = terminal.transform;
            terminal.CircuitSolverScript = solver;
            terminal.overviewScript = overview;
            terminal.DisableCharacterScript = overview.DisableCharacterScript;
            terminal.resistorCanvas = Add<Canvas>();
            terminal.cameraRig = overview.cameraRig;
            terminal.autoCam = overview.cameraRig.GetComponent<AutoCam>();
            terminal.tools = new GameObject();
            terminal.resistorDoor = new GameObject();
            // The door's target local position, expected to be reached about 1.3 s after
            // SetResistance.
            terminal.xDoorPosition = 22;
            terminal.yDoorPosition = 8;

            ResistorComputerCamera zoom = terminal.resistorComputerCamera = Add<ResistorComputerCamera>();
            zoom.mainCamera = overview.camera1;
            zoom.overviewCamera = overview.camera2;
            zoom.cameraRig = overview.cameraRig;
            zoom.overviewCameraScript = overview;
            zoom.autoCam = terminal.autoCam;
        });
        Host.Frame();
        return solver;
    }

    /// <summary>
    /// Creates an input field already holding the given text, for the player's calculator helper.
    /// </summary>
    static TMP_InputField Input(string text)
    {
        TMP_InputField field = Add<TMP_InputField>();
        field.text = text;
        return field;
    }

    [Fact]
    public void SolvingTheTerminalZoomsInAndOutThenSlidesTheDoor()
    {
        CircuitSolver solver = Terminal(false);
        ResistorCollider terminal = solver.ResistorColliderScript;
        GameObject player = GameObject.FindWithTag("Player");
        Assert.Equal(Color.red, solver.resistors[2].color);
        Assert.Equal(20f, solver.answer);

        Enter(terminal, player.GetComponent<BoxCollider2D>());
        Assert.False(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);
        // After 1.1 s the main camera's orthographic size is 0.11 and the resistor canvas is on.
        Host.Run(1.1f);
        Assert.Equal(0.11f, terminal.resistorComputerCamera.mainCamera.orthographicSize, 4);
        Assert.Equal(new Vector3(20, 1, 0), terminal.cameraRig.transform.position);
        Assert.True(terminal.resistorCanvas.enabled);

        PlayerSeriesParallelSolver helper = Add<PlayerSeriesParallelSolver>();
        helper.seriesResistorInputs = new[] { Input("10"), Input("10") };
        // The series inputs sum to 20. Parallel gives 1 / (1/10 + 1/10) = 5.00, with the empty
        // third field not counted.
        helper.parallelResistorInputs = new[] { Input("10"), Input("10"), Input("") };
        helper.sumReqText = Add<TextMeshProUGUI>();
        helper.parReqText = Add<TextMeshProUGUI>();
        helper.SolveSeriesReq();
        helper.SolveParallelReq();
        Assert.Equal("20 Ohms", helper.sumReqText.text);
        Assert.Equal("5.00 Ohms", helper.parReqText.text);

        solver.playerAnswerText.text = "20";
        // A correct answer marks the terminal solved and disables the computer's collider.
        solver.CheckAnswer();
        Assert.StartsWith("CORRECT!", solver.responseText.text);
        Assert.True(terminal.solved);
        Assert.False(solver.computerCollider.enabled);

        // Leaving gives control back at once, and AutoCam is enabled again after 1.1 s.
        terminal.LeaveResistanceTerminal();
        Assert.True(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);
        Host.Run(1.1f);
        Assert.True(terminal.autoCam.enabled);
        Assert.NotNull(GameObject.Find("OpenMenuButton"));

        // SetResistance hides the computer mesh, and after 1.3 s the door is at (22, 8, 0).
        solver.SetResistance();
        Assert.False(terminal.computer.GetComponent<MeshRenderer>().enabled);
        Host.Run(1.3f);
        Assert.Equal(new Vector3(22, 8, 0), terminal.resistorDoor.transform.localPosition);
    }

    [Theory]
    [InlineData(true, "3.42", true)]
    [InlineData(true, "3.2", false)]
    public void AnswersWithinTheVariationAreAccepted(bool parallel, string typed, bool accepted)
    {
        CircuitSolver solver = Terminal(parallel);
        solver.playerAnswerText.text = typed;
        solver.CheckAnswer();
        Assert.Equal(accepted, solver.ResistorColliderScript.solved);
        Assert.Equal(!accepted, solver.failSound.isPlaying);
    }

    [Fact]
    public void ASecondWrongAnswerRaisesTheAlarmOnlyOnLeaving()
    {
        CircuitSolver solver = Terminal(false);
        Manager manager = GameObject.FindWithTag("Player").GetComponent<Manager>();
        solver.playerAnswerText.text = "7";
        solver.CheckAnswer();
        // The first wrong answer invites another try. After SetResistance, a second wrong answer
        // reveals 20.00 and reports an intruder, but the alarm is raised only when the terminal is
        // left.
        Assert.EndsWith("Re-Enter Terminal \n to Try Again", solver.responseText.text);
        solver.SetResistance();
        solver.CheckAnswer();
        Assert.Equal("INCORRECT RESPONSE \n Answer : 20.00\n INTRUDER DETECTED", solver.responseText.text);
        Assert.False(manager.alarmTriggered);

        solver.ResistorColliderScript.LeaveResistanceTerminal();
        Assert.True(manager.alarmTriggered);
    }
}
