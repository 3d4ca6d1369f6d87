/*
 * Checks the scripts' bars, controller, test keys and joystick by driving the example's Scene one
 * frame at a time and reading either its printed line or its fields. Each test class builds its
 * own Scene, whose constructor resets the engine's static behaviours, frame rate and input before
 * wiring fresh objects.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives a fresh scene through the example's own scene and frame step. The controller's
// Start runs last, so frames are 1/60 s and a pending change eases in by 1/30 a frame. The stick
// sits at screen pixel (160, 120), and 60 pixels are one world unit.
public class Jobs
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so each test starts from its own
    /// freshly reset scene.
    /// </summary>
    readonly Scene scene = new Scene();

    [Fact]
    public void HealthBarEasesAChangeInAndSizesItsBars()
    {
        scene.Step("");
        Assert.True(scene.health.changeHealth(-5, 0));
        // The printed line is "curr/max fill width bg width", each to two decimals.
        Assert.StartsWith("health 95.00/95.00 fill 95.00 bg 97.00 |", scene.Step(""));
        Assert.True(scene.health.changeHealth(0, -30));
        Assert.StartsWith("health 94.00/95.00 fill 94.00 bg 97.00 |", scene.Step(""));
    }

    [Fact]
    public void PowerBarEasesAChangeInAndSizesItsBars()
    {
        scene.Step("");
        Assert.True(scene.power.changePower(-5, 0));
        Assert.Contains("| power 95.00/95.00 fill 95.00 bg 97.00 |", scene.Step(""));
        Assert.True(scene.power.changePower(0, -30));
        Assert.Contains("| power 94.00/95.00 fill 94.00 bg 97.00 |", scene.Step(""));
    }

    [Fact]
    public void ControllerHandsCurrentAndMaxToTheBarsSwapped()
    {
        scene.Step("");
        Assert.True(scene.controller.changeHealth(-30));
        Assert.True(scene.controller.changePower(0, 30));
        // Raising power's max by 30 gives 130, while health's max stays at 100.
        Assert.StartsWith("health 99.00/100.00 fill 99.00 bg 102.00 | power 101.00/130.00 fill 101.00 bg 132.00 |", scene.Step(""));
        Assert.Equal(100, scene.controller.getHealth_max());
    }

    [Fact]
    public void TesterKeysChangeTheBarsAndShiftGivesOneBigStep()
    {
        Assert.StartsWith("health 95.00/95.00 ", scene.Step("q LeftShift"));
        Assert.StartsWith("health 94.50/94.50 ", scene.Step("q LeftShift"));
        Assert.Contains("| power 99.33/100.00 ", scene.Step("s"));
    }

    [Fact]
    public void JoystickPressSetsInputMovesTheKnobAndTiltsTheStick()
    {
        // The press is 60 pixels right of the stick at (160, 120), one world unit, so the knob
        // moves from x -4 to -3 and the stick turns to 270.
        scene.Step("mouse,220,120");
        Assert.Equal(1, scene.knob.input.x, 3);
        Assert.Equal(0, scene.knob.input.y, 3);
        Assert.Equal(8, scene.knob.input.z, 3);
        Assert.Equal(-3, scene.knob.transform.position.x, 3);
        Assert.Equal(270, scene.stick.localEulerAngles.z, 3);
    }

    [Fact]
    public void HeadMovesByDirectionTimesStrengthTimesHalfPerSecond()
    {
        for (int frame = 0; frame < 3; frame++)
            scene.Step("mouse,220,120");
        // Three frames at 1/60 s with strength 8 give 3 * 8 * 0.5 / 60 = 0.2 units along x.
        Assert.Equal(3 * 8 * 0.5f / 60, scene.head.position.x, 4);
        Assert.Equal(0, scene.head.position.y, 4);
    }
}

public class BarRules
{
    readonly Scene scene = new Scene();

    /// <summary>
    /// One empty frame runs every Start before the test body calls the controller.
    /// </summary>
    public BarRules() => scene.Step("");

    bool Change(bool health, float curr, float max = 0) =>
        health ? scene.controller.changeHealth(curr, max) : scene.controller.changePower(curr, max);

    float Current(bool health) => health ? scene.controller.getHealth() : scene.controller.getPower();

    [Theory, InlineData(true), InlineData(false)]
    public void RefusesAChangeThatWouldBringCurrentAndPendingToZero(bool health)
    {
        // From 100: -100 would reach zero, -60 leaves 40, -41 would go to -1, and -39 leaves 1.
        Assert.False(Change(health, -100));
        Assert.True(Change(health, -60));
        Assert.False(Change(health, -41));
        Assert.True(Change(health, -39));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void RaisingMaxQueuesTheSameRiseOfCurrent(bool health)
    {
        Assert.True(Change(health, 0, 10));
        scene.Step("");
        // One frame eases in only 1/30 of the queued rise, so current is just above 100.
        Assert.Equal(100 + 10.001f / 30, Current(health), 3);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void CurrentIsHeldAtMax(bool health)
    {
        Assert.True(Change(health, 50));
        scene.Step("");
        Assert.Equal(100, Current(health));
    }
}

public class JoystickRules
{
    readonly Scene scene = new Scene();

    [Fact]
    public void PressesOutsideTheLowerLeftRegionAreIgnored()
    {
        // The test expects each of these three presses to be ignored, leaving input zero and the
        // knob at its rest x of -4.
        scene.Step("mouse,600,100 touch,100,400 touch,0,100");
        Assert.Equal(0, scene.knob.input.z);
        Assert.Equal(-4, scene.knob.transform.position.x);
    }

    [Fact]
    public void TheMouseComesBeforeTouchesAndTheFirstPressInsideWins()
    {
        scene.Step("mouse,220,120 touch,160,180");
        Assert.Equal(1, scene.knob.input.x, 3);
        // The press at (500, 100) is skipped, and (160, 180) lies 60 pixels above the stick, so it
        // sets y to 1 ahead of the later (220, 120).
        scene.Step("touch,500,100 touch,160,180 touch,220,120");
        Assert.Equal(1, scene.knob.input.y, 3);
    }

    [Fact]
    public void StrengthIsCappedAtAnOffsetOf116Hundredths()
    {
        scene.Step("mouse,280,120");
        // The press is 120 pixels, two units, right, yet strength is expected to use an offset of
        // only 1.16.
        Assert.Equal(MathF.Pow(1.16f * 4, 1.5f), scene.knob.input.z, 3);
    }

    [Fact]
    public void OnReleaseTheKnobRecentresAndTheTiltEasesBackThenSnaps()
    {
        scene.Step("mouse,220,120");
        scene.Step("");
        Assert.Equal(0, scene.knob.input.z);
        Assert.Equal(-4, scene.knob.transform.position.x, 3);
        // One frame after release the tilt has moved from 270 to 277.5, and sixty more frames
        // bring it to 0.
        Assert.Equal(270 + 90 * 5f / 60, scene.stick.localEulerAngles.z, 3);
        for (int frame = 0; frame < 60; frame++)
            scene.Step("");
        Assert.Equal(0, scene.stick.localEulerAngles.z, 3);
    }
}
