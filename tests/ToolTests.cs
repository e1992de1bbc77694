/*
 * Exercises three tools against the host's clock, mouse and UI state: a stopwatch over scaled
 * time, a velocity probe placed by clicking, and a distance tool drawing pooled lines with
 * click-driven hints. Each test wires fields by hand, then advances frames or time and reads text,
 * colours, scales and positions.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
    /// <summary>
    /// The Image lets the tests read button.image.color.
    /// </summary>
    static Button ImageButton()
    {
        Button button = Add<Button>();
        button.gameObject.AddComponent<Image>();
        return button;
    }

    [Fact]
    public void StopwatchTimesScaledTimeAndSlowsItInTwoSteps()
    {
        Stopwatch watch = Add<Stopwatch>();
        watch.timeButton = ImageButton();
        watch.stopWatchCanvas = Add<Canvas>();
        watch.clockImage = Add<Image>();
        watch.timerText = Add<TextMeshProUGUI>();
        watch.slowButtonText = Add<TextMeshProUGUI>();
        watch.startButtonText = Add<TextMeshProUGUI>();
        Host.Frame();

        watch.TimerOn();
        watch.StartTimer();
        // One second at scale 1 reads 1.00 s. After one SlowTime, another second adds only 0.25 s,
        // and a second SlowTime gives 0.0625, so each step multiplies the scale by 0.25.
        Host.Run(1f);
        Assert.Equal("1.00 s", watch.timerText.text);
        watch.SlowTime();
        Host.Run(1f);
        Assert.Equal("1.25 s", watch.timerText.text);
        watch.SlowTime();
        Assert.Equal(0.0625f, Time.timeScale);

        // StartTimer toggles: this call stops the count, so a further second leaves 1.25 s, and
        // the next call hides the text and resets the label to START.
        watch.StartTimer();
        Host.Run(1f);
        Assert.Equal("1.25 s", watch.timerText.text);
        watch.StartTimer();
        Assert.False(watch.timerText.enabled);
        Assert.Equal("START", watch.startButtonText.text);

        watch.TimerOn();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(watch.stopWatchCanvas.enabled);
        Assert.Equal(Color.white, watch.timeButton.image.color);
    }

    [Fact]
    public void ClickPlacesTheVelocityProbeThatReadsBodies()
    {
        Add<Camera>().tag = "MainCamera";
        VelocityTool tool = null;
        VelocityChecker probe = null;
        Host.Build(() =>
        {
            tool = Add<VelocityTool>();
            tool.velButton = ImageButton();
            tool.velText = Add<TextMeshProUGUI>();
            tool.selectedColor = Color.green;
            probe = Add<VelocityChecker>();
            probe.velToolScript = tool;
            probe.transform.SetParent(tool.transform);
            probe.gameObject.SetActive(false);
            tool.velChecker = probe.gameObject;
        });
        tool.ButtonSwitch();
        // A release over UI is ignored, so the probe stays inactive.
        Host.PointerOverUI = true;
        Host.MouseUp(0, new Vector2(1176, 648));
        Host.Frame();
        Assert.False(probe.gameObject.activeSelf);

        Host.PointerOverUI = false;
        Host.MouseUp(0, new Vector2(1176, 648));
        Host.Frame();
        Host.Frame();
        Assert.Equal(new Vector3(2, 1, 0), probe.transform.position);
        Assert.Equal("0 m/s", tool.velText.text);

        BoxCollider2D body = Body("Box");
        body.GetComponent<Rigidbody2D>().velocity = new Vector2(3, -4);
        Enter(probe, body);
        // The body moves at (3, -4), a speed of 5. The probe is expected to report it as -5.0 m/s
        // with zRotation 65 and to blacken the button while the body is inside.
        Assert.Equal("-5.0 m/s", tool.velText.text);
        Assert.Equal(65f, probe.zRotation);
        Assert.Equal(Color.black, tool.velButton.image.color);
        Exit(probe, body);
        Assert.Equal(Color.green, tool.velButton.image.color);

        tool.ButtonSwitch();
        Assert.False(probe.gameObject.activeSelf);
        Assert.Equal(Color.white, tool.velButton.image.color);
    }

    [Fact]
    public void LinesComeFromARingPoolAndHintsFollowClicks()
    {
        GameObject prefab = Host.Prefab(() =>
        {
            GameObject line = new GameObject("Line");
            line.AddComponent<Line>();
            return line;
        });
        OverviewCamera overview = null;
        LineFactory factory = null;
        LineDemo demo = null;
        DistanceMarkerSize marker = null;
        DistanceToolInstructions help = null;
        Host.Build(() =>
        {
            Camera main = Add<Camera>();
            main.tag = "MainCamera";
            overview = Add<OverviewCamera>("OverviewCamera");
            overview.enabled = false;
            overview.camera1 = main;
            overview.cameraRig = main.gameObject;
            overview.AlternateTargetScript = Add<AlternateCameraTarget>();
            overview.AlternateTargetScript.enabled = false;
            overview.AlternateTargetScript.percentOverview = 0.5f;
            factory = Add<LineFactory>();
            factory.linePrefab = prefab;
            factory.maxLines = 2;
            demo = Add<LineDemo>();
            demo.lineFactory = factory;
            marker = Add<DistanceMarkerSize>();
            marker.largeMarkerSize = 6;
            marker.isStartMarker = true;
            help = Add<DistanceToolInstructions>();
            help.instructions = Add<Text>();
            help.distanceButton = Add<Button>();
        });
        Host.Frame();
        // With largeMarkerSize 6, the start marker is expected at 4.125 while the mini-map is off
        // and at 6 once it is on. It also registers itself as the overview's start marker.
        Assert.Equal(4.125f, marker.transform.localScale.x);
        Assert.Same(marker.gameObject, overview.startMarker);

        help.distanceButton.onClick.Invoke();
        Assert.StartsWith("Left Click", help.instructions.text);
        Host.MouseDown(0, new Vector2(960, 540));
        Host.Frame();
        Assert.StartsWith("Right Click", help.instructions.text);
        // The asserts expect screen (1608, 1404) to map to world (6, 8). The line from the origin
        // then has length 10, its position y is the midpoint 4, and its x scale is half the
        // length, 5.
        Host.MouseDown(1, new Vector2(1608, 1404));
        Host.Frame();
        Host.MouseUp(0, new Vector2(960, 540));
        Host.MouseUp(1, new Vector2(960, 540));
        Host.Frame();
        Line drawn = Assert.Single(factory.GetActive());
        Assert.Equal(new Vector2(6, 8), drawn.end);
        Assert.Equal(4f, drawn.transform.position.y, 4);
        Assert.Equal(5f, drawn.transform.localScale.x, 4);

        Host.Run(2f);
        // The hint text fades to zero alpha by two seconds, and its object is disabled only after
        // about four.
        Assert.Equal(0f, help.instructions.color.a, 3);
        Assert.True(help.gameObject.activeSelf);
        Host.Run(2.1f);
        Assert.False(help.gameObject.activeSelf);

        demo.Clear();
        Assert.Empty(factory.GetActive());
        Vector2 right = new Vector2(1, 0);
        // With maxLines 2 and nothing active after Clear, the second request wraps round to the
        // line drawn earlier.
        Line second = factory.GetLine(Vector2.zero, right, 0, Color.red);
        Assert.Same(drawn, factory.GetLine(Vector2.zero, right, 0, Color.red));
        second.Initialise(Vector2.zero, right, 0.02f, 0.1f, Color.red);
        // Widths 0.02 and 0.1 give a y scale of 0.06, their average.
        Assert.Equal(0.06f, second.transform.localScale.y, 4);
        Assert.Equal(Color.red, second.GetComponent<SpriteRenderer>().color);
        // The newest initialised line is expected to become the overview's line.
        Assert.Same(second.gameObject, overview.line);

        overview.miniMap = true;
        marker.UpdateMarkerSize();
        Assert.Equal(6f, marker.transform.localScale.x);
    }
}
