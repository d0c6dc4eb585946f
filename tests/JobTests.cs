/*
 * Plays the game through the example Host one script line at a time, captures everything the host
 * and stubs print, and asserts on that text, on the last frame line and on the car's fields. Each
 * test gets a new Host, which starts at the menu; the first line that is not a level line loads
 * Level 1, so a test's first frame already runs the car. Time.timeScale and PlayerPrefs are static
 * and the Host does not reset them, so tests run one at a time and set what they rely on.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the example's host, then the rules that
/// the jobs rest on.
/// </summary>
public class JobTests : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly Host host;

    public JobTests()
    {
        // This comes before the Host is built so that the menu's banner line and every later line
        // land in the captured output; Console.Error is not captured.
        Console.SetOut(output);
        // The tutorial was seen before, but in its own test.
        PlayerPrefs.SetInt("tutorial", 1);
        // Only the menu has started here; no scene is loaded until the first played line.
        host = new Host();
    }

    public void Dispose()
    {
        // Sends OnDestroy to the car of the current scene, if there is one.
        host.Dispose();
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Play(line);
        }
    }

    /// <summary>
    /// Counts matches across all the output so far, including scene loads, with the text escaped so
    /// that spaces and colons match as written; "profile: Level 1 star_" counts every star line.
    /// </summary>
    int Count(string text)
    {
        return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
    }

    string LastFrame()
    {
        // Frame lines are the only lines that start with "#"; the last one ends with what that
        // frame drew, joined by spaces.
        return output.ToString().Split('\n').Last(line => line.StartsWith("#"));
    }

    void Park()
    {
        // All four corner triggers are entered before the single frame.
        Play("enter c1", "enter c2", "enter c3", "enter c4", "frame");
    }

    [Fact]
    public void LevelStartHidesTheBannerLoadsAnAdAndShowsDrive()
    {
        // Starting at 0 shows that the level start sets the time scale back to 1.
        Time.timeScale = 0;
        // The "Button User" prefix matches one analytics hit for each of the three answers.
        Play("frame", "answer rate", "answer decline", "answer remind");
        Assert.Equal(1, Count("ad: banner hidden"));
        Assert.Equal(1, Count("ad: interstitial loaded"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("vitesD", LastFrame());
        Assert.Equal(3, Count("analytics: Button User"));
    }

    [Fact]
    public void TutorialShowsOnlyOnTheFirstStartAndATapClosesIt()
    {
        // Clears the tutorial key that the constructor set, so this start counts as the first.
        PlayerPrefs.DeleteAll();
        Play("frame");
        Assert.Contains("cam_Gesture", LastFrame());
        // The click is taken during the first frame's OnGUI; the second frame records what is
        // drawn after it.
        Play("click 600 300", "frame", "frame");
        Assert.DoesNotContain("cam_Gesture", LastFrame());
        Play("level Level 2", "frame");
        Assert.DoesNotContain("cam_Gesture", LastFrame());
    }

    [Fact]
    public void WheelTurnsByDragSteersAtATenthAndSpringsBack()
    {
        // All three queued touches reach the same frame, in order; "@27" is the angle that
        // RotateAroundPivot gave the wheel.
        Play("touch began 100 200", "touch moved 110 210", "touch moved 146 228", "frame");
        Assert.EndsWith("direksiyon@27", LastFrame());
        Play("frame");
        // The steer angle is a tenth of the wheel's 27 degrees.
        Assert.Equal(2.7f, host.car.wheelFL.steerAngle, 3);
        Play("touch ended 146 228", "frame 10");
        // After the release and ten 0.1 s frames, the wheel is back to 3 degrees.
        Assert.EndsWith("direksiyon@3", LastFrame());
    }

    [Fact]
    public void GearTapTogglesDriveAndReverse()
    {
        // A began touch at 1200 450 toggles the gear; a moved touch at 1200 90 is the gas.
        Play("touch began 1200 450", "frame");
        Assert.Contains("vitesR", LastFrame());
        Play("touch moved 1200 90", "frame");
        // In reverse the gas gives -9, against 12 in drive.
        Assert.Equal(-9, host.car.wheelFL.motorTorque);
        Play("touch began 1200 450", "frame");
        Assert.Contains("vitesD", LastFrame());
    }

    [Fact]
    public void GasDrivesUntilReleasedAndStartsTheCountdown()
    {
        Play("frame");
        // The timer text stays empty until the gas is first pressed.
        Assert.Equal("", host.car.timerText.text);
        Play("touch moved 1200 90", "frame");
        Assert.Equal(12, host.car.wheelRR.motorTorque);
        Assert.Equal("0:29", host.car.timerText.text);
        Play("touch ended 1200 90", "frame");
        Assert.Equal(0, host.car.wheelRR.motorTorque);
    }

    [Fact]
    public void BrakeHoldsWhileTouchedAndClearsWhenReleased()
    {
        // With rpm 100, a touch at 900 90 gives a brake torque of 24.
        Play("rpm 100", "touch moved 900 90", "frame");
        Assert.Equal(24, host.car.wheelFL.brakeTorque);
        Play("touch ended 900 90", "frame");
        Assert.Equal(0, host.car.wheelFL.brakeTorque);
    }

    [Fact]
    public void WheelMeshesSpinByTheirOwnRpmAndSitOnTheGround()
    {
        Play("frame");
        // The lifted collider's mesh reads 1.80, while the wheels at y 0.5 read 0.30.
        host.car.wheelRR.transform.position = new Vector3(0.8f, 2, -1.3f);
        Play("rpm 60 120 30 90", "touch began 100 200", "touch moved 110 210", "touch moved 146 228", "frame", "frame");
        // Each x angle is rpm × 6 degrees per second over the two 0.1 s frames: 60 rpm gives 72,
        // 120 gives 144, 30 gives 36 and 90 gives 108.
        Assert.Contains("wheels 0.30/72 0.30/144 0.30/36 1.80/108 |", LastFrame());
        Assert.Equal(2.7f, host.car.wheelFLtrans.localEulerAngles.y, 3);
        Assert.Equal(2.7f, host.car.wheelFRtrans.localEulerAngles.y, 3);
        // Only the front meshes take the steer angle.
        Assert.Equal(0, host.car.wheelRLtrans.localEulerAngles.y);
    }

    [Fact]
    public void EnginePitchGoesFromOneAtRestToTwoAtTopSpeed()
    {
        Play("frame");
        Assert.Equal(1, host.car.audio.pitch);
        Play("rpm 265", "frame", "frame");
        Assert.Equal(2, host.car.audio.pitch, 3);
    }

    [Fact]
    public void CountdownEndsInTheTimeUpScreen()
    {
        // "frame 1 0" starts the countdown without using time; "frame 1 1" then takes one second,
        // which gives 0:29.
        Play("touch moved 1200 90", "frame 1 0", "touch ended 1200 90", "frame 1 1");
        Assert.Equal("0:29", host.car.timerText.text);
        Play("frame 29 1");
        Assert.Equal("0:00", host.car.timerText.text);
        // With the time scale at 0, deltaTime is 0 and the countdown stops.
        Assert.Equal(0, Time.timeScale);
        Assert.EndsWith("timeIsUp restart levels", LastFrame());
        Assert.Equal(1, Count("sound: timeClip"));
        // The click at 750 300 loads the level select scene and shows the interstitial.
        Play("click 750 300", "frame");
        Assert.Equal(1, Count("load Level Select Scene"));
        Assert.Equal(1, Count("ad: interstitial shown"));
    }

    [Fact]
    public void ParkingShowsTheCompleteScreenAndSavesTheLevel()
    {
        Park();
        Play("frame");
        // The timer never started, so 30 seconds are left, which the star theory below maps to one
        // star.
        Assert.EndsWith("tick restart next myStar blankStar blankStar", LastFrame());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("sound: completeClip"));
        Assert.Equal(1, Count("profile: Level 1 completed = True"));
        Assert.Equal(1, Count("profile: Level 1 star_1 = True"));
    }

    [Fact]
    public void PauseFreezesTimeAndResumes()
    {
        // The second frame draws the paused screen.
        Play("click 1200 60", "frame", "frame");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("sound: pause"));
        Assert.Contains("restart levels pause", LastFrame());
        Play("click 1200 60", "frame");
        Assert.Equal(1, Time.timeScale);
        // One engine play comes from BuildLevel and one from the resume.
        Assert.Equal(2, Count("sound: play engine"));
    }

    [Fact]
    public void CrashShowsTheCrashScreen()
    {
        Play("enter Untagged", "frame");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("sound: crashClip"));
        Assert.Contains("crash restart levels", LastFrame());
    }

    [Fact]
    public void HoldReloadsTheLevelAndAWhiteboxIsDestroyedAndCounted()
    {
        // OnTriggerEnter is sent at once, without a frame.
        Play("enter whitebox");
        Assert.Equal(1, Count("destroyed whitebox"));
        Assert.Equal(-1, host.car.whitebox);
        Play("enter Hold", "frame");
        // The first "scene Level 1" comes from the first load, the second from the reload at the
        // end of the frame.
        Assert.Equal(2, Count("scene Level 1"));
        // The reload builds a new car, so the count starts again at 0.
        Assert.Equal(0, host.car.whitebox);
    }

    [Fact]
    public void InterstitialShowsOnceAfterParking()
    {
        Play("frame");
        Park();
        Assert.Equal(0, Count("ad: interstitial shown"));
        // Parking alone shows no interstitial; three more frames show it once.
        Play("frame 3");
        Assert.Equal(1, Count("ad: interstitial shown"));
    }

    [Fact]
    public void RatingIsAskedOnceAfterParkingAndAnswersReachOnlyTheCurrentLevel()
    {
        Park();
        Play("frame 3");
        Assert.Equal(1, Count("rating: prompt shown"));
        Assert.Equal(1, Count("analytics: Popup PromptedForRating"));
        // The click at 500 600 is the restart button. The answer given after the reload is counted
        // once.
        Play("click 500 600", "frame", "answer rate");
        Assert.Equal(2, Count("scene Level 1"));
        Assert.Equal(1, Count("analytics: Button UserAttemptToRate"));
    }

    /// <summary>
    /// Against BuildLevel's thresholds of 30, 20 and 10, the cases expect 25 and 20 seconds to give
    /// three stars, 15 to give two, and 30, 10 and 5 to give one.
    /// </summary>
    [Theory]
    [InlineData(30, 1)]
    [InlineData(25, 3)]
    [InlineData(20, 3)]
    [InlineData(15, 2)]
    [InlineData(10, 1)]
    [InlineData(5, 1)]
    public void StarsComeFromTheSecondsLeft(float secondsLeft, int stars)
    {
        Play("frame");
        // Set after the first frame, so it overrides the value the car started with.
        host.car.timer = secondsLeft;
        Park();
        Assert.Equal(stars, Regex.Matches(LastFrame(), "myStar").Count);
        Assert.Equal(stars, Count("profile: Level 1 star_"));
    }

    [Theory]
    [InlineData(9.7f, "0:09")]
    [InlineData(10.5f, "0:10")]
    [InlineData(65, "1:05")]
    public void TimerTextPadsSecondsBelowTen(float secondsLeft, string text)
    {
        Play("frame");
        host.car.timer = secondsLeft;
        // The zero-length frame starts the countdown without using time, so 9.7 shows as "0:09"
        // and 65 as "1:05".
        Play("touch moved 1200 90", "frame 1 0");
        Assert.Equal(text, host.car.timerText.text);
    }

    [Theory]
    [InlineData(false, 0, 900, 0, 6)]
    [InlineData(false, -100, 900, 0, 6)]
    [InlineData(true, -100, 900, 0, 15)]
    [InlineData(true, 100, 900, 0, 15)]
    [InlineData(true, 0, 900, 0, 6)]
    [InlineData(false, 239, 1200, 12, 0)]
    [InlineData(false, 248, 1200, 0, 0)]
    [InlineData(true, -124, 1200, -9, 0)]
    [InlineData(true, -133, 1200, 0, 0)]
    public void BrakeFactorsAndGasCutOffFollowGearAndSpeed(bool reverse, float rpm, float x, float motorTorque, float brakeTorque)
    {
        // The cases expect the brake to give 6 and 15 depending on the gear and the rpm sign, and
        // the gas to give 12 at 239 rpm in drive and -9 at -124 in reverse, but 0 at 248 and at
        // -133.
        if (reverse)
        {
            Play("touch began 1200 450");
        }
        Play("rpm " + rpm, "touch moved " + x + " 90", "frame");
        Assert.Equal(motorTorque, host.car.wheelFL.motorTorque);
        Assert.Equal(brakeTorque, host.car.wheelFL.brakeTorque);
    }

    [Theory]
    [InlineData(200, 200, 9)]
    [InlineData(100, 100, -9)]
    [InlineData(200, 100, -27)]
    public void WheelQuadrantsTurnWithTheirOwnSigns(float x, float y, float steerAngle)
    {
        // The same drag shape turns the steering by 9, -9 or -27 depending on where it starts.
        Play("touch began " + x + " " + y, "touch moved " + (x + 10) + " " + (y + 10), "touch moved " + (x + 46) + " " + (y + 28), "frame", "frame");
        Assert.Equal(steerAngle / 10, host.car.wheelFL.steerAngle, 3);
    }

    [Theory]
    [InlineData("10 190,20 200,170 350,190 350,350 190,350 170,190 10", 36)]
    [InlineData("10 170,20 160,170 10,190 10,350 170,350 190,190 350", -36)]
    public void WheelStopsAtOneTurnEachWay(string drag, float steerAngle)
    {
        // The points are "x y" pairs separated by commas; the first begins the touch and the rest
        // move it, all within one frame.
        string[] points = drag.Split(',');
        Play("touch began " + points[0]);
        foreach (string point in points.Skip(1))
        {
            Play("touch moved " + point);
        }
        Play("frame", "frame");
        // One full turn is 360 degrees of wheel, which gives a steer angle of ±36.
        Assert.Equal(steerAngle, host.car.wheelFL.steerAngle, 3);
    }

    [Theory]
    [InlineData("Level 1", "750 600", "Level 2")]
    [InlineData("Level 3", "750 600", "Game Finished")]
    [InlineData("Level 2", "500 600", "Level 2")]
    public void CompleteScreenButtonsLoadTheNextLevelOrReload(string level, string click, string loaded)
    {
        Play("level " + level);
        Park();
        Play("click " + click, "frame", "frame");
        // Park's frame is #1; the click frame #2 loads the new scene at its end, so frame #3
        // prints its name. After Level 3, the next level is Game Finished.
        Assert.Contains("#3 " + loaded, LastFrame());
    }

    [Fact]
    public void LeavingACornerTriggerUnparks()
    {
        // Leaving c2 before the frame keeps the car unparked.
        Play("enter c1", "enter c2", "enter c3", "enter c4", "exit c2", "frame");
        Assert.DoesNotContain("tick", LastFrame());
        Assert.Equal(1, Time.timeScale);
    }
}
