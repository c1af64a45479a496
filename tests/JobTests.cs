/*
 * Drives the example game through its text input, one xunit test per job, and asserts on the lines
 * it writes and on the scene and saved preferences between typed lines. Play builds a queue of
 * steps and hands it to Example.Run through Typing. Typing's ReadLine runs any queued Action
 * checks before returning the next typed line, so a check sees the scene just as the commands
 * before it left it. Level stores the level number and prepends the scene load plus either a
 * cutscene skip or a short wait; Find and Count read the scene and the output. The assembly
 * attribute keeps tests from running in parallel, since they share static PlayerPrefs,
 * Time.timeScale and Engine state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Invector.vCharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job in shared/jobs.md, typed into the example as a player would.
public class JobTests
{
    // Each test starts from a new install: no saved preferences.
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
    }

    // Input that runs the test's own checks between the typed lines.
    class Typing : TextReader
    {
        /// <summary>
        /// Holds typed lines (strings) and checks (Actions) in the order the test gave them.
        /// </summary>
        readonly Queue<object> steps;

        public Typing(IEnumerable<object> steps)
        {
            this.steps = new Queue<object>(steps);
        }

        public override string ReadLine()
        {
            // Runs every check queued ahead of the next line. Checks placed after the last line
            // still run, on the call that then returns null, the TextReader end-of-input value.
            while (steps.Count > 0 && steps.Peek() is Action check)
            {
                steps.Dequeue();
                check();
            }
            // Every step that is not an Action must be a string; any other kind throws
            // InvalidCastException here.
            return steps.Count > 0 ? (string)steps.Dequeue() : null;
        }
    }

    // A new start of the game (the saved preferences kept): the commands are typed once the
    // menu's first-start reload is over. Returns what the game wrote.
    internal static string Play(params object[] steps)
    {
        // Time.timeScale is static and a completed level leaves it near zero (see the Kills test),
        // so each run starts it at 1 again.
        Time.timeScale = 1;
        // Sets MainMenuManager's private static isLoad back to false through reflection. Without
        // this, the static field would keep its value from an earlier test in the same process.
        typeof(MainMenuManager).GetField("isLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        var output = new StringWriter();
        // Prepends a one-second wait and splits multi-line strings such as Level's start into
        // single lines; Actions pass through unchanged. For example, Level(1) gives: wait 1, load
        // GamePlay, wait 1, Cutscene1 cutSceneEnd, then the test's own steps.
        Example.Run(new Typing(steps.Prepend("wait 1").SelectMany(s => s is string line ? line.Split('\n') : new[] { s })), output);
        return output.ToString();
    }

    // Level n played from its start; a cutscene is skipped after a second.
    internal static string Level(int n, params object[] steps)
    {
        PlayerPrefs.SetInt("levelno", n);
        // Levels 6 and 8 and up have no cutscene, so only half a second is waited. Every other
        // level waits one second and then ends Cutscene<n>; for example, n = 3 sends Cutscene3
        // cutSceneEnd.
        var start = n == 6 || n >= 8 ? "load GamePlay\nwait 0.5" : "load GamePlay\nwait 1\nCutscene" + n + " cutSceneEnd";
        return Play(steps.Prepend(start).ToArray());
    }

    internal static GameObject Find(string name)
    {
        // Searches inactive objects too, while FindObjectsOfType leaves prefabs out. The first
        // match in Engine.objects order wins when a name is shared.
        return Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name);
    }

    internal static int Count(string output, string line)
    {
        // Only whole lines equal to line are counted; a line that merely contains it is not.
        return output.Split('\n').Count(l => l == line);
    }

    [Fact]
    public void Start_ReloadsMenuOnceWithProgress_UnlocksLevels_OpensLevelSelection()
    {
        PlayerPrefs.SetInt("totallevels", 12);
        PlayerPrefs.SetInt("levelselection", 1);
        // The check runs after the opening wait, once the menu has reloaded: level 10's lock is
        // already hidden.
        var output = Play(() => Assert.False(Find("lock10").activeSelf));
        // Two MainMenu loads are expected: the first start and its reload.
        Assert.Equal(2, Count(output, "scene MainMenu"));
        Assert.Contains("shown loadingScreen\ntext loadingText: 0%\n", output);
        Assert.Contains("text loadingText: 33%\ntext loadingText: 66%\ntext loadingText: 100%\nscene MainMenu", output);
        Assert.Contains("shown levelSelectionPanel", output);
        // The saved 12 levels come back as 10, and the levelselection flag is back at 0 after the
        // panel opened.
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelselection"));
        Assert.Equal("IG", PlayerPrefs.GetString("UserPref"));
        Assert.Equal("ADMOB_BANNER_ID_PLACEHOLDER_2", UserPreferences.admobBannerId);
    }

    [Fact]
    public void PlayTap_OpensLevelSelection_UnityAdFirstThenAdmob()
    {
        // Each of the two play taps shows an ad from a different network. The run ends with quit
        // once input is used up.
        var output = Play("MainMenuManager play", "MainMenuManager play");
        Assert.Contains("shown levelSelectionPanel\nhidden mainMenuPanel\nsound buttonClick\nad unity UNITY_GAME_ID_PLACEHOLDER_2\n", output);
        Assert.EndsWith("sound buttonClick\nad admob ADMOB_INTERSTITIAL_ID_PLACEHOLDER_2\nquit\n", output);
    }

    [Fact]
    public void LevelTap_IgnoresLockedLevel_SavesUnlockedOneAndMovesHighlight()
    {
        PlayerPrefs.SetInt("totallevels", 2);
        // Level 3 is beyond the 2 unlocked levels, so its tap leaves levelno at the cleared value
        // 0 and writes no highlight3 line.
        var output = Play("MainMenuManager currentLevelNo 3", () => Assert.Equal(0, PlayerPrefs.GetInt("levelno")),
            "MainMenuManager currentLevelNo 2", "MainMenuManager currentLevelNo 1");
        Assert.DoesNotContain("highlight3", output);
        // Moving from level 2 to 1 hides the old highlight before showing the new one.
        Assert.Contains("shown highlight2\nsound buttonClick\nhidden highlight2\nshown highlight1\n", output);
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void NextTap_DefaultsToLevel1_ShowsAdAndLoadingThenGamePlay()
    {
        // levelno was never saved, so Next loads level 1 and stores it.
        var output = Play("MainMenuManager Next", "wait 1");
        Assert.Contains("ad chartboost CHARTBOOST_APP_ID_PLACEHOLDER_2\nsound buttonClick\nshown loadingScreen\ntext loadingText: 0%\n", output);
        Assert.Contains("text loadingText: 100%\nscene GamePlay\n", output);
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void GarageAndBackTaps_SwitchPanels()
    {
        var output = Play("MainMenuManager goToItems", "MainMenuManager backItemSelection", "MainMenuManager play",
            "MainMenuManager selectItem", "MainMenuManager backLevelSelection");
        Assert.Contains("shown garagePanel\nhidden mainMenuPanel\n", output);
        Assert.Contains("shown mainMenuPanel\nhidden garagePanel\n", output);
        Assert.Contains("sound buttonClick\nhidden levelSelectionPanel\nshown levelSelectionPanel\n", output);
        Assert.Contains("shown mainMenuPanel\nhidden levelSelectionPanel\n", output);
    }

    [Fact]
    public void StoreLinks_OpenTheAccountsLinksOrTheGivenOne()
    {
        var output = Play("MainMenuManager moreAps", "MainMenuManager rateUS", "MainMenuManager gamesPromotion https://example.com/game");
        Assert.Contains("url https://play.google.com/store/apps/developer?id=Example+Publisher+Two", output);
        Assert.Contains("url https://play.google.com/store/apps/details?id=com.example.gametwo", output);
        Assert.Contains("url https://example.com/game", output);
    }

    [Fact]
    public void Exit_BackKeyOpensPanelWithAd_NoCloses_YesAndMenuKeyQuit_QuitClearsAAMDA()
    {
        PlayerPrefs.SetInt("AAMDA", 1);
        var output = Play("key Escape", "key Escape", "MainMenuManager no", "MainMenuManager yes", "show exitPanel");
        // Escape is pressed twice, yet only one ad line appears.
        Assert.Equal(1, Count(output, "ad unity UNITY_GAME_ID_PLACEHOLDER_2"));
        Assert.Contains("shown exitPanel\nad unity UNITY_GAME_ID_PLACEHOLDER_2\nunityad\n", output);
        Assert.EndsWith("hidden exitPanel\nsound buttonClick\nquit\n", output);
        Assert.Equal(0, PlayerPrefs.GetInt("AAMDA"));
        Assert.EndsWith("quit\n", Play("key Menu", "show exitPanel"));
        PlayerPrefs.SetInt("AAMDA", 1);
        // Quitting from inside level 6 also resets AAMDA to 0.
        Level(6, "quit");
        Assert.Equal(0, PlayerPrefs.GetInt("AAMDA"));
    }

    [Fact]
    public void RestoreAndRemoveAdsTaps_PlaySoundAndLog()
    {
        var output = Play("MainMenuManager restore", "MainMenuManager removeAds");
        Assert.Contains("sound buttonClick\nrestore\nsound buttonClick\nremoveAds\n", output);
    }

    [Fact]
    public void LevelSetup_EachLevelsLimitObjectSpawnAndHealth()
    {
        // Per-level values at index n - 1: the number shown in limitText and the player's starting
        // and maximum health.
        int[] limits = { 1, 2, 3, 4, 5, 4, 5, 6, 6, 6 };
        int[] health = { 100, 150, 170, 200, 250, 200, 300, 270, 300, 300 };
        for (int n = 1; n <= 10; n++)
        {
            int i = n - 1;
            var output = Level(n, () =>
            {
                // The player starts 50 units further along x for each level; for example, level 3
                // starts at (100, 0, 0).
                Assert.Equal(new Vector3(50 * i, 0, 0), Find("Player").transform.position);
                Assert.Equal(health[i], Find("Player").GetComponent<vThirdPersonController>().currentHealth);
                Assert.Equal(health[i], Find("Player").GetComponent<vThirdPersonController>().maxHealth);
            });
            Assert.Contains("shown Level" + n + "\n", output);
            Assert.Contains("text limitText: " + limits[i] + "/\n", output);
            // Levels 6, 8, 9 and 10 open the objective panel instead of a cutscene, matching
            // Level's start. The others show Cutscene<n> and hide the joystick and buttons while
            // it plays.
            bool atOnce = n == 6 || n >= 8;
            Assert.Equal(atOnce, output.Contains("shown objectivPanel"));
            Assert.Equal(!atOnce, output.Contains("shown Cutscene" + n + "\n"));
            Assert.Equal(!atOnce, output.Contains("hidden joystick\nhidden controlButtons\n"));
        }
    }

    [Fact]
    public void Cutscene_TypesBriefing_SkipHidesItAndStartsLevelAndTimer()
    {
        PlayerPrefs.SetInt("levelno", 1);
        var output = Play("load GamePlay", "wait 1.1", "Cutscene1 cutSceneEnd", "wait 1");
        // After 1.1 s the briefing has grown one character at a time, with a typewriter sound
        // between updates.
        Assert.Contains("text cutObj: Police ca\nsound typewriter\ntext cutObj: Police can\n", output);
        Assert.Contains("hidden joystick\nhidden controlButtons\n", output);
        Assert.Contains("hidden Cutscene1\nhidden cutObj\nshown joystick\nshown controlButtons\nshown spirel\nhidden skipCutSceneButton\nshown Level1\n", output);
        // The timer reads minutes:seconds without zero padding, so 3:1 is three minutes and one
        // second.
        Assert.Contains("text Timer: 3:1\n", output);
    }

    [Fact]
    public void Level4Cutscene_OwnEndLoadsLevel_BlastThrowsCiviliansThenFreezesThem()
    {
        PlayerPrefs.SetInt("levelno", 4);
        // During the cutscene, before the blast, Civilian1 has already walked past z = 39.5.
        var output = Play("load GamePlay", "wait 1", () => Assert.True(Find("Civilian1").transform.position.z > 39.5f),
            "lvl4CutScene bigBang", "wait 1", () =>
            {
                // After the blast each thrown civilian has its agent and animator off, no target
                // and a nonzero velocity.
                var civilian = Find("Civilian1");
                Assert.False(civilian.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
                Assert.False(civilian.GetComponent<Animator>().enabled);
                Assert.Null(civilian.GetComponent<navAgentMove>().target);
                Assert.True(civilian.GetComponent<Rigidbody>().velocity.magnitude > 0);
            },
            "wait 3.5", () => Assert.True(Find("Civilian2").GetComponent<Rigidbody>().isKinematic),
            "lvl4CutScene cutSceneEnd");
        Assert.Contains("shown Bang\nsound blast\n", output);
        Assert.Contains("hidden Cutscene4\nshown joystick\nshown controlButtons\nhidden skipCutSceneButton\nshown Level4\ntext limitText: 4/\n", output);
        // Level 4's own cutscene end does not hide cutObj, unlike the Cutscene1 skip.
        Assert.DoesNotContain("hidden cutObj", output);
    }

    [Fact]
    public void ObjectivePanel_ShowAndSkip()
    {
        // Skipping the objective restores the timer and minimap target. 1.1 s later the first tick
        // reads 3:29.
        var output = Level(6, "GamePlayUI skipObjective", "wait 1.1");
        Assert.Contains("shown objectivPanel\nhidden timerPanal\nhidden minimapTarget\n", output);
        Assert.Contains("hidden objectivPanel\nshown minimapTarget\nshown timerPanal\nshown spirel\n", output);
        Assert.Contains("text Timer: 3:29\n", output);
    }

    [Fact]
    public void Countdown_TicksOnceASecondWhileRunning()
    {
        // The 2 s before the skip add no ticks. Ticks then come one second apart, so 3.1 s after
        // the skip the timer is at 3:27 and not yet 3:26.
        var output = Level(6, "wait 2", "GamePlayUI skipObjective", "wait 3.1");
        Assert.Contains("text Timer: 3:29\ntext Timer: 3:28\ntext Timer: 3:27\n", output);
        Assert.DoesNotContain("text Timer: 3:26", output);
    }

    [Fact]
    public void Kills_CountAndCompleteTheLevelAfterTwoAndAHalfSeconds()
    {
        // 2.3 s after the kill the success panel is still hidden; by 5.6 s it has shown.
        var output = Level(1, "GamePlaymanager checkEnemyTotalDeath", "wait 2.3", () => Assert.False(Find("successPanel").activeSelf), "wait 3.3");
        Assert.Contains("text deadEnemy: 1\n", output);
        Assert.Contains("shown rateUsPanel\ncomplete\nshown successPanel\nad unity UNITY_GAME_ID_PLACEHOLDER_2\n", output);
        // Completing level 1 moves both levelno and totallevels to 2 and nearly stops time.
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(2, PlayerPrefs.GetInt("totallevels"));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void PauseMenu_PauseResumeRestartMainMenu()
    {
        // While paused for 2 s the timer stays at 3:29. After resume the next tick reads 3:28.
        var output = Level(6, "GamePlayUI skipObjective", "wait 1.1", "GamePlayUI pause", "wait 2", () => Assert.Equal("3:29", Find("Timer").GetComponent<Text>().text),
            "GamePlayUI resume", "wait 1.1", "GamePlayUI pauseRestart", "wait 0.1", "GamePlayUI pauseMainMenu");
        Assert.Contains("sound buttonClick\nhidden minimapTarget\nshown pausePanel\n", output);
        Assert.Contains("sound buttonClick\nshown minimapTarget\nhidden pausePanel\ntext Timer: 3:28\n", output);
        // Restart reloads GamePlay right after one ad, and the main-menu tap loads MainMenu right
        // after another.
        Assert.Contains("ad admob ADMOB_INTERSTITIAL_ID_PLACEHOLDER_2\nscene GamePlay\n", output);
        Assert.Contains("ad unity UNITY_GAME_ID_PLACEHOLDER_2\nscene MainMenu\n", output);
    }

    [Fact]
    public void LevelEndTaps_MainMenuRestartsAndNext()
    {
        // next is tapped half a second after the success panel, before the level-end delay is over.
        var output = Level(1, "GamePlaymanager checkEnemyTotalDeath", "wait 3", "GamePlayUI next", "wait 0.1",
            () => Assert.False(Find("lock2").activeSelf), "show levelSelectionPanel", () => Assert.Equal(0, PlayerPrefs.GetInt("levelselection")),
            "MainMenuManager Next", "wait 1", "Cutscene2 cutSceneEnd", "wait 2.1");
        // Back in the menu, the level-selection panel is open and level 2's lock is hidden.
        Assert.Contains("levelSelectionPanel active", output);
        // MainMenu loads within 80 characters of the success-panel line, so next acts before the
        // level-end delay is over. Substring would throw if the output were shorter than that.
        Assert.Contains("scene MainMenu\n", output.Substring(output.IndexOf("shown successPanel"), 80));
        // Level 2's timer also starts from 3:1 after its cutscene is skipped.
        Assert.Contains("text Timer: 3:1\ntext Timer: 3:0\n", output.Substring(output.IndexOf("shown Cutscene2")));
        output = Level(1, "GamePlaymanager checkEnemyTotalDeath", "wait 3", "GamePlayUI levelCompRestart", "wait 0.1");
        // Restart after completion replays level 1 from its cutscene and leaves levelno at 1.
        Assert.Contains("scene GamePlay\nshown skipCutSceneButton\nshown Cutscene1\n", output.Substring(output.IndexOf("shown successPanel")));
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        // Restart after failing level 3 reloads it with Cutscene3 and keeps levelno at 3.
        output = Level(3, "GamePlayUI levelFailRestart", "wait 0.1", "GamePlayUI levelEndMainMenu");
        Assert.Contains("scene GamePlay\nshown skipCutSceneButton\nshown Cutscene3\n", output);
        Assert.EndsWith("scene MainMenu\nquit\n", output);
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void RateUsNoAndGamesPromotionInGamePlay()
    {
        var output = Level(1, "GamePlaymanager checkEnemyTotalDeath", "wait 3", "GamePlayUI no", "GamePlayUI rateUS", "GamePlayUI gamesPromotion https://example.com/other");
        Assert.Contains("shown rateUsPanel\n", output);
        // No hides the rate-us panel. The rate tap opens the store page, and gamesPromotion opens
        // the address it was given.
        Assert.Contains("sound buttonClick\nhidden rateUsPanel\nsound buttonClick\nurl https://play.google.com/store/apps/details?id=com.example.gametwo\n", output);
        Assert.Contains("url https://example.com/other\n", output);
    }

    [Fact]
    public void LockOn_HitLockCameraAndLongDragRaiseRequests()
    {
        // Thirty-four drags of the joystick make up the long drag.
        var drags = Enumerable.Repeat("drag joystick 160 150", 34);
        var output = Level(1, "GamePlaymanager customLocking Patrol", "SoundManager playHumanHitButtonSound", "wait 0.1",
            "GamePlaymanager customLocking Shooter1", "SoundManager playHumanHitButtonSound", "GamePlaymanager lockCmaera",
            () => Assert.Equal(new Vector3(12.529f, 0, 0), Find("MainCamera").transform.rotation.eulerAngles), "wait 0.1");
        Assert.Contains("lock Patrol\n", output);
        // The first run writes one lock line for Shooter1. In the second run the long drag adds
        // another, giving two.
        Assert.Equal(1, Count(output, "lock Shooter1"));
        output = Level(1, drags.Prepend("GamePlaymanager lockCmaera").Prepend("GamePlaymanager customLocking Shooter1").ToArray());
        Assert.Equal(2, Count(output, "lock Shooter1"));
    }

    [Fact]
    public void Sounds_OnTheirSourcesAtTheirVolumes()
    {
        // Hit then typewriter leaves the shared source at volume 0.5 playing typewriter. Death
        // then button leaves it at volume 1 playing humanDeath, while the click goes to its own
        // source.
        Level(6, "SoundManager playHumanHitButtonSound", "SoundManager playTypeWriter", () =>
        {
            Assert.Equal(0.5f, SoundManager.instance.soundManagerAudioSource.volume);
            Assert.Equal("typewriter", SoundManager.instance.soundManagerAudioSource.clip.name);
        },
        "SoundManager playHumenDeath", "SoundManager playGenralButtonSound", () =>
        {
            Assert.Equal(1, SoundManager.instance.soundManagerAudioSource.volume);
            Assert.Equal("humanDeath", SoundManager.instance.soundManagerAudioSource.clip.name);
            Assert.Equal("buttonClick", SoundManager.instance.generalButtonAudioSource.clip.name);
        });
    }

    [Fact]
    public void ShieldThrow_HandShieldThenThreeSpinningShieldsThatGoAfterThreeSeconds()
    {
        var output = Level(1, "Player frisbeeThroughPressed", "wait 1", () =>
        {
            // One second after the throw the centre shield is more than 5 units ahead. The side
            // shields are yawed by +5 to +20 and -5 to -20 degrees; eulerAngles reports the latter
            // as 340 to 355.
            Assert.True(Find("sh(Clone)").transform.position.z > 5);
            Assert.InRange(Find("sh(Clone)").transform.rotation.eulerAngles.y, 0.1f, 0.5f);
            Assert.InRange(Find("sh1(Clone)").transform.rotation.eulerAngles.y, 5, 20);
            Assert.InRange(Find("sh2(Clone)").transform.rotation.eulerAngles.y, 340, 355);
        },
        "wait 2.8", () => Assert.Null(Find("sh2(Clone)")));
        Assert.Contains("anim Player isFrisbee=True\nshown shieldHand\n", output);
        Assert.Contains("hidden shieldHand\nanim Player isFrisbee=False\nsound shieldThroughSound\n", output);
    }

    [Fact]
    public void Melee_AttackFlagsResetByEvents_PowerExplosionPushesBodiesInRadius()
    {
        var output = Level(1, "Player attack2", "Player attack3", "Player resetAttack2", "Player resetAttack3", "Player powerExplosion",
            () => Assert.Equal(new Vector3(0, 1.2f, 1.6f).ToString(), Find("Shooter1").GetComponent<Rigidbody>().velocity.ToString()));
        Assert.Contains("anim Player isBoxing=True\nanim Player isCombo=True\nanim Player isBoxing=False\nanim Player isCombo=False\nexplode\n", output);
    }

    [Fact]
    public void Magic_FlagsEffectButtonAndAttachPoints()
    {
        Level(1, "MagicAttack magicAttack magicButton1", () =>
        {
            Assert.False(Find("magicButton1").GetComponent<Button>().interactable);
            // The effect spawns on the Patrol target, within 0.2 units.
            Assert.InRange(Vector3.Distance(Find("Patrol").transform.position, Find("effectpos").transform.position), 0, 0.2f);
            Assert.Equal("rightHand", Find("Player").GetComponent<RFX4_EffectEvent>().CharacterAttachPoint.name);
            Assert.True(Find("Player").GetComponent<Animator>().GetBool("isMagicAttack"));
        },
        "wait 2.9", () => Assert.False(Find("magicButton1").GetComponent<Button>().interactable),
        "wait 0.2", () =>
        {
            Assert.True(Find("magicButton1").GetComponent<Button>().interactable);
            Assert.Null(Find("Player").GetComponent<RFX4_EffectEvent>().CharacterAttachPoint2);
        });
        // A second magicAttack2 tap while the first is running is ignored, so only one
        // isMagicAttack2=True line appears.
        var output = Level(1, "MagicAttack magicAttack2 magicButton2", "wait 0.5", "MagicAttack magicAttack2 magicButton2", "wait 3.4",
            () => Assert.True(Find("effectpos").activeSelf), "wait 0.2", () => Assert.True(Find("magicButton2").GetComponent<Button>().interactable));
        Assert.Contains("shown effectpos\nanim Player isMagicAttack2=True\n", output);
        Assert.Equal(1, Count(output, "anim Player isMagicAttack2=True"));
        Assert.Contains("hidden effectpos\n", output);
    }

    [Fact]
    public void Rope_HitsWall_GrowsFromHand_PullsPlayerThere_EmptiesShootersHands()
    {
        // The holder's turn doesn't turn the ray; a second shot's rope is drawn to its own, nearer
        // hit; a shot at the sky pulls nobody.
        string RopeEnd()
        {
            // The text from the last '(' is the last point of the line, that is, the rope's end.
            var line = Find("DrawLine").GetComponent<LineRenderer>().ToString();
            return line.Substring(line.LastIndexOf('('));
        }
        string firstEnd = null;
        var output = Level(1, () => { Find("DrawLine").transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0)); }, "DrawLine spiderButtonPressed", "wait 0.5", () =>
        {
            var line = Find("DrawLine").GetComponent<LineRenderer>().ToString();
            // The rope starts at the hand, (0.40, 1.20, 0.00). Its end's x begins with 0., so the
            // holder's 90-degree yaw has not swung the ray sideways.
            Assert.StartsWith("LineRenderer width 0.1 (0.40, 1.20, 0.00) (0.", line);
        },
        "wait 7", () =>
        {
            // After 7.5 s the player has been pulled to about (0, 6.43, 18.04), within 0.2 units.
            Assert.InRange(Vector3.Distance(Find("Player").transform.position, new Vector3(0, 6.43f, 18.04f)), 0, 0.2f);
            firstEnd = RopeEnd();
            // Moving the wall nearer gives the second shot a different hit, so its rope end must
            // differ.
            Find("wall").transform.position = new Vector3(0, 6.7f, 19.5f);
        },
        "DrawLine spiderButtonPressed", "wait 5", () =>
        {
            Assert.NotEqual(firstEnd, RopeEnd());
            // With the wall hidden the third shot hits nothing, so isSpider=True appears only
            // twice.
            Find("wall").SetActive(false);
        },
        "DrawLine spiderButtonPressed", "wait 3");
        // The shot writes the hit name, then steps the hands from pistol through rifle and shotgun
        // to empty, one loop index each.
        Assert.Contains("name\twall\nhidden pistol\nshown rifle\nfor0\nhidden rifle\nshown shotgun\nfor1\nhidden shotgun\nshown emptyHands\nfor2\nanim Player isSpider=True\nsound RopeThroughSound\n", output);
        Assert.Contains("finished\nanim Player isSpider=False\n", output);
        Assert.Equal(2, Count(output, "anim Player isSpider=True"));
    }

    [Fact]
    public void Joystick_DragMovesKnobAndSetsAxes_ReleaseRecentres()
    {
        Level(6, "drag joystick 190 180", () =>
        {
            // The knob follows the drag from its centre at (150, 150). An offset of (40, 30) gives
            // axes of 0.4 and 0.3, that is, offset / 100.
            Assert.Equal(new Vector3(190, 180, 0), Find("joystick").transform.position);
            Assert.Equal(0.4f, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
            Assert.Equal(0.3f, CrossPlatformInputManager.GetAxis("Vertical"), 3);
        },
        "release joystick", () =>
        {
            Assert.Equal(new Vector3(150, 150, 0), Find("joystick").transform.position);
            Assert.Equal(0, CrossPlatformInputManager.GetAxis("Horizontal"));
        });
    }

    [Fact]
    public void Patrol_WalksToTheNextWaypointWrappingAround()
    {
        var output = Level(1, "wait 8");
        // Patrol writes each waypoint index as a bare number line. Each index must follow the last
        // modulo 4 (3 is followed by 0), with at least five in 8 s.
        var targets = output.Split('\n').Where(l => int.TryParse(l, out _)).Select(int.Parse).ToList();
        Assert.True(targets.Count >= 5);
        for (int i = 1; i < targets.Count; i++)
        {
            Assert.Equal((targets[i - 1] + 1) % 4, targets[i]);
        }
    }

    [Fact]
    public void Shooters_FireRoundsInRange_DeadShooterStops()
    {
        var output = Level(1, "wait 6", "Shooter1 currentHealth 0", "wait 4");
        // Shooter1 dies at 6 s; over the 10 s gun1 fires three rounds and gun2 six, all at (0.00,
        // 1.00, 0.00).
        Assert.Equal(3, Count(output, "shot gun1 at (0.00, 1.00, 0.00)"));
        Assert.Equal(6, Count(output, "shot gun2 at (0.00, 1.00, 0.00)"));
        Assert.Contains("anim Shooter1 isShootToIdle=True\n", output);
        Assert.Contains("sound gunShot1\n", output);
    }

    [Fact]
    public void EnemyHealthBar_ShowsTheHealthRatio()
    {
        // 30 of 120 health gives a fill of 30 / 120 = 0.25.
        Level(1, "enemyHealthBar showCurrentHealth 30 120", () => Assert.Equal(0.25f, Find("enemyHealthBar").GetComponent<Image>().fillAmount));
    }

    [Fact]
    public void PoliceDieEffect_ShowsTheEffect()
    {
        Assert.Contains("shown policeEffect\n", Level(1, "Police efectOn"));
    }

    [Fact]
    public void Civilians_WalkToTheirTarget()
    {
        PlayerPrefs.SetInt("levelno", 4);
        // Two seconds into level 4, Civilian1 has walked to z between 41.2 and 41.4.
        Play("load GamePlay", "wait 2", () => Assert.InRange(Find("Civilian1").transform.position.z, 41.2f, 41.4f));
    }

    [Fact]
    public void Billboard_LineOriginAndArrow_FollowTheCameraAndNudge()
    {
        Level(1, "GamePlaymanager customLocking Patrol", "GamePlaymanager lockCmaera", "wait 1", () =>
        {
            // lineOrigin copies the camera's rotation, the billboard faces opposite the camera's
            // forward, and the arrow sits at height 2 to one decimal.
            var camera = Find("MainCamera").transform.rotation;
            Assert.Equal(camera, Find("lineOrigin").transform.rotation);
            Assert.Equal((camera * Vector3.back).ToString(), (Find("billboard").transform.rotation * Vector3.forward).ToString());
            Assert.Equal(2, Find("arrow").transform.position.y, 1);
        });
    }

    [Fact]
    public void LoadingScene_LoadsGamePlay()
    {
        // shown skipCutSceneButton lines are removed first, so only the scene order is checked:
        // Loading, then GamePlay, then the end-of-input quit.
        Assert.EndsWith("scene Loading\nscene GamePlay\nquit\n", Play("load Loading", "wait 0.2").Replace("shown skipCutSceneButton\n", ""));
    }
}
