/*
 * Exercises the kinematics calculator. Each solver reads its fields, solves for the one empty
 * field and writes a two-decimal sentence to its feedback text, or writes one of the messages
 * below when no field or several fields are empty or no usable answer exists. The first test also
 * drives the panel opener, the hover hint and the time-copying script against one shared set of
 * fields.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CalculatorTests : GameTest
{
    /// <summary>
    /// Over is expected when every field is filled, Under when two or more fields are empty, and
    /// Impossible when the equation gives no real or positive answer.
    /// </summary>
    const string Over = "OVERSOLVED - There must be an unknown variable.";
    const string Under = "UNDERSOLVED - There can only be one unknown variable.";
    const string Impossible = "That's impossible!!!";

    static TMP_InputField Field(string text)
    {
        TMP_InputField field = Add<TMP_InputField>();
        field.text = text;
        return field;
    }

    /// <summary>
    /// Split keeps empty pieces, so "1,2,3," gives four fields with the last one empty, and ",,3"
    /// gives three with the first two empty.
    /// </summary>
    static TMP_InputField[] Fields(string values)
    {
        return values.Split(',').Select(Field).ToArray();
    }

    [Fact]
    public void PanelOpensClearedAndFeedsTheSolver()
    {
        Image panel = Add<Image>();
        RectTransform rect = panel.gameObject.AddComponent<RectTransform>();
        rect.rect = new Rect(0, 0, 400, 300);
        TMP_InputField[] f = Fields("1,2,3,");
        SolveFinalPosition position = Add<SolveFinalPosition>();
        position.xOutput = f[0];
        position.vOutput = f[1];
        position.tOutput = f[2];
        TextMeshProUGUI feedback = position.feedbackText = Add<TextMeshProUGUI>();
        OpenCalculationsButton open = Add<OpenCalculationsButton>();
        open.calculationStation = panel;
        open.usingTMP = true;
        open.allVariablesTMP = f;
        open.feedbackText = feedback;
        HoverVariableHint hint = Add<HoverVariableHint>();
        hint.feedbackText = feedback;
        hint.thisField = f[2];
        hint.variableDescription = "Time";
        UpdateTheOtherTimeVariable share = Add<UpdateTheOtherTimeVariable>();
        share.tFieldHere = f[2];
        share.tFieldThere = f[3];
        Host.Frame();

        // Opening is expected to put the panel at the anchored origin and empty the fields, which
        // later leaves x as the solver's only empty field.
        open.MoveCalculations();
        Assert.Equal(Vector2.zero, rect.anchoredPosition);
        Assert.Equal("", f[0].text);

        hint.PointerEnter();
        Assert.Equal("Time", feedback.text);
        hint.PointerExit();
        Assert.Equal("", feedback.text);
        f[2].text = "9";
        hint.Selection();
        Assert.Equal("", f[2].text);

        f[1].text = "3";
        f[2].text = "4";
        // MatchTimes copies t = 4 into the fourth field, and the solver then finds x = v·t = 3 × 4
        // = 12.
        share.MatchTimes();
        position.FinalPositionSolver();
        Assert.Equal("The displacement = 12.00 m.", feedback.text);
        Assert.Equal("4", f[3].text);

        // A second call moves the panel back up by the rect's height of 300.
        open.MoveCalculations();
        Assert.Equal(new Vector2(0, 300), rect.anchoredPosition);
    }

    /// <summary>
    /// Solves x = v·t: 12 = v × 4 gives v = 3, and 12 = 3 × t gives t = 4.
    /// </summary>
    [Theory]
    [InlineData("12,,4", "The velocity = 3.00 m/s.")]
    [InlineData("12,3,", "The time = 4.00 s.")]
    [InlineData("1,2,3", Over)]
    [InlineData(",,3", Under)]
    public void PositionSolvesItsOneEmptyField(string xvt, string expected)
    {
        TMP_InputField[] f = Fields(xvt);
        SolveFinalPosition s = Add<SolveFinalPosition>();
        s.xOutput = f[0];
        s.vOutput = f[1];
        s.tOutput = f[2];
        s.feedbackText = Add<TextMeshProUGUI>();
        s.FinalPositionSolver();
        Assert.Equal(expected, s.feedbackText.text);
    }

    /// <summary>
    /// Solves x = v·t + ½·a·t². With t unknown, the roots of ½a·t² + v·t − x = 0 decide the answer:
    /// for -3,2,,-2 they are 3 and −1, so only 3 is given; 3,4,,-2 has roots 1 and 3, and both are
    /// listed. For 1,0,,-2 there is no real root, and -3,4,,2 has roots −1 and −3, so both cases
    /// are impossible. With a = 0, t = x / v = 10 / 2 = 5.
    /// </summary>
    [Theory]
    [InlineData(",2,3,4", "The displacement = 24.00 m.")]
    [InlineData("20,,2,2", "The velocity = 8.00 m/s.")]
    [InlineData("10,2,,0", "The time = 5.00 s.")]
    [InlineData("9,0,,2", "The time = 3.00 s.")]
    [InlineData("-3,2,,-2", "The time = 3.00 s.")]
    [InlineData("3,4,,-2", "The time = 1.00 s or 3.00 s")]
    [InlineData("1,0,,-2", Impossible)]
    [InlineData("-3,4,,2", Impossible)]
    [InlineData("10,0,2,", "The acceleration = 5.00 m/s<sup>2</sup>.")]
    [InlineData("1,2,3,4", Over)]
    [InlineData(",,3,4", Under)]
    public void PositionWithAccelerationSolvesItsOneEmptyField(string xvta, string expected)
    {
        TMP_InputField[] f = Fields(xvta);
        SolveFinalPositionWithAcc s = Add<SolveFinalPositionWithAcc>();
        s.xOutput = f[0];
        s.vOutput = f[1];
        s.tOutput = f[2];
        s.aOutput = f[3];
        s.feedbackText = Add<TextMeshProUGUI>();
        s.FinalPositionSolver();
        Assert.Equal(expected, s.feedbackText.text);
    }

    /// <summary>
    /// Fields are in the order vf, vi, t, a for vf = vi + a·t: 2 + 3 × 4 = 14, and the other rows
    /// rearrange it, e.g. t = (14 − 2) / 3 = 4.
    /// </summary>
    [Theory]
    [InlineData(",2,4,3", "The final velocity = 14.00 m/s.")]
    [InlineData("14,,4,3", "The initial velocity = 2.00 m/s.")]
    [InlineData("14,2,,3", "The time accelerating = 4.00 s.")]
    [InlineData("14,2,4,", "The acceleration = 3.00 m/s<sup>2</sup>.")]
    [InlineData("1,2,3,4", Over)]
    [InlineData(",,3,4", Under)]
    public void VelocitySolvesItsOneEmptyField(string vfvita, string expected)
    {
        TMP_InputField[] f = Fields(vfvita);
        SolveFinalVelocity s = Add<SolveFinalVelocity>();
        s.vfOutput = f[0];
        s.viOutput = f[1];
        s.tOutput = f[2];
        s.aOutput = f[3];
        s.feedbackText = Add<TextMeshProUGUI>();
        s.FinalVelocitySolver();
        Assert.Equal(expected, s.feedbackText.text);
    }

    /// <summary>
    /// Fields are in the order vf, vi, a, x for vf² = vi² + 2·a·x: 9 + 2·2·4 = 25 gives ± 5, and a
    /// negative square such as 0 − 16 for vi is impossible. Also x = (25 − 9) / (2·2) = 4 and a =
    /// (25 − 9) / (2·4) = 2.
    /// </summary>
    [Theory]
    [InlineData(",3,2,4", "The final velocity = + or - 5.00 m/s.")]
    [InlineData(",0,-2,1", Impossible)]
    [InlineData("5,,2,4", "The initial velocity = + or - 3.00 m/s.")]
    [InlineData("0,,2,4", Impossible)]
    [InlineData("5,3,2,", "The displacement = 4.00 m.")]
    [InlineData("5,3,,4", "The acceleration = 2.00 m/s<sup>2</sup>.")]
    [InlineData("1,2,3,4", Over)]
    [InlineData(",,3,4", Under)]
    public void SquaredVelocitySolvesItsOneEmptyField(string vfviax, string expected)
    {
        TMP_InputField[] f = Fields(vfviax);
        SolveFinalVelocityAlt s = Add<SolveFinalVelocityAlt>();
        s.vfOutput = f[0];
        s.viOutput = f[1];
        s.aOutput = f[2];
        s.xOutput = f[3];
        s.feedbackText = Add<TextMeshProUGUI>();
        s.AltFinalVelocitySolver();
        Assert.Equal(expected, s.feedbackText.text);
    }
}
