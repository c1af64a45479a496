/*
 * Tests the boundary rules of levels: the timer rolling over and failing at 0:0, kills completing
 * the level exactly once, shooters reacting around a distance of six, and the joystick knob being
 * clamped. Each test drives a level with scripted steps and callbacks, then checks the returned
 * log text or PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static JobTests;

// The rules that the jobs rest on, where a fault would hide.
public class RuleTests
{
    public RuleTests()
    {
        // xUnit builds a new instance for each test, so this wipes saved progress first; otherwise
        // levelno and totallevels left by one test would change what another test asserts.
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void Timer_RollsOverFromMZeroToFiftyNine_FailsAtZeroZeroAndNotBefore()
    {
        // 185 is more than the 180 steps from 3:0 down to 0:0, so the extra steps check that
        // failure happens once and the timer never goes below zero.
        var output = Level(3, "wait 185");
        Assert.Contains("text Timer: 3:0\ntext Timer: 2:59\n", output);
        Assert.Contains("text Timer: 1:0\ntext Timer: 0:59\n", output);
        Assert.Contains("text Timer: 0:1\ntext Timer: 0:0\nfail\nshown failPanel\nhidden timerPanal\nhidden pauseBtn\nhidden minimapTarget\nad admob ADMOB_INTERSTITIAL_ID_PLACEHOLDER_2\n", output);
        Assert.Equal(1, Count(output, "fail"));
        Assert.DoesNotContain("text Timer: 0:-1", output);
    }

    [Fact]
    public void Kills_CompleteExactlyAtTheLimitAndNotAgain_EvenInTheLastSeconds()
    {
        // The check runs once after the timer reaches 0:2 to show completion still wins in the
        // last seconds; the final check shows it does not complete twice.
        var output = Level(2, "GamePlaymanager checkEnemyTotalDeath", "wait 3", () => Assert.False(Find("successPanel").activeSelf),
            "wait 176", () => Assert.Equal("0:2", Find("Timer").GetComponent<Text>().text),
            "GamePlaymanager checkEnemyTotalDeath", "wait 3", "GamePlaymanager checkEnemyTotalDeath", "wait 3");
        Assert.Contains("text deadEnemy: 3\n", output);
        Assert.Contains("text deadEnemy: 2\nhidden pauseBtn\nhidden timerPanal\nhidden minimapTarget\n", output);
        Assert.Equal(1, Count(output, "complete"));
        Assert.DoesNotContain("fail", output);
        Assert.DoesNotContain("rateUsPanel", output);
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(3, PlayerPrefs.GetInt("totallevels"));
    }

    [Fact]
    public void Shooters_NeitherFireNorIdleAtExactlySix_IdleBeyond_WaitBetweenRounds()
    {
        // A z of -2 is the exact threshold, where neither gun fires nor goes idle; -2.01 is just
        // beyond it.
        var output = Level(1, () => { Find("Player").transform.position = new Vector3(0, 0, -2); }, "wait 3",
            () => Assert.False(Find("Shooter1").GetComponent<Animator>().GetBool("isShootToIdle")),
            () => { Find("Player").transform.position = new Vector3(0, 0, -2.01f); }, "wait 3");
        Assert.DoesNotContain("shot gun1", output);
        Assert.Contains("anim Shooter1 isShootToIdle=True\n", output);
        Assert.Equal(3, Count(output, "shot gun2 at (0.00, 1.00, 0.00)"));
        Assert.Contains("anim Shooter2 isShoot=False\n", output);
    }

    [Fact]
    public void Joystick_KnobClampedToMovementRange()
    {
        Level(6, "drag joystick 450 550", () =>
        {
            // Axes of 0.6 and 0.8 form a unit vector, so the knob sits at the full movement range
            // along the drag direction.
            Assert.Equal(new Vector3(210, 230, 0), Find("joystick").transform.position);
            Assert.Equal(0.6f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
            Assert.Equal(0.8f, CrossPlatformInputManager.GetAxis("Vertical"), 3);
        });
    }
}
