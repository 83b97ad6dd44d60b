/*
 * Drives the example scenes through Commands.Run and checks what was printed, the saved
 * PlayerPrefs values, which objects are active, and the slider and time-scale values. The
 * constructor runs before each test: it clears the engine's static state, deletes the saved prefs
 * and registers the scenes again. Play queues a scene whose load happens in Run's first frame. Run
 * alone continues in whatever scene is loaded, so a test can split its commands to check state in
 * between.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/jobs.md, each through the example's scenes and commands.</summary>
public class GameTests
{
    public GameTests()
    {
        // Also clears hasQuit; if the Escape test left it set, it would stop every later Run
        // before its first command.
        Engine.Reset();
        // Prefs persist in a file, so deleting them makes each test a first run, where every
        // GetInt gives 0.
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    /// <summary>Runs the commands as the example does and returns what was printed.</summary>
    static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Even with no commands this runs one frame, which is enough to apply a pending scene
        // load.
        Commands.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    static string Play(int scene, params string[] commands)
    {
        Application.LoadLevel(scene);
        return Run(commands);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Expects the object to be active: Find gives null otherwise, and GetComponent then throws.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MainMenuShowsBannerOpensStorePagesAndPlayLoadsLevelSelection()
    {
        var output = Play(0, "click Rate", "click More", "click Play");
        Assert.Contains("Banner shown", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.frontier.sniper.combat", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example%20Developer&hl=en", output);
        Assert.Contains("Interstitial shown", output);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MusicAndSoundSaveTheirFlagsAndEachSceneAppliesThem()
    {
        var output = Play(0, "click Rate", "click Music", "click Sound");
        // The test expects clicks to be silent until the first Sound toggle; the second toggle
        // silences them again.
        Assert.DoesNotContain("Click: Play", output);
        Assert.Contains("Musix: Play", output);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        output = Run("click Rate", "click Music");
        Assert.Contains("Click: Play", output);
        Assert.Contains("Musix: Pause", output);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.DoesNotContain("Click: Play", Run("click Sound", "click Rate"));
        Run("click Sound");

        // With music saved as 0, the level selection scene stops the music; with 1, the main menu
        // plays it.
        Assert.Contains("Musix: Stop", Play(1));
        PlayerPrefs.SetInt("music", 1);
        Assert.Contains("Musix: Play", Play(0));
        Assert.True(Find<Toggle>("Music").isOn && Find<Toggle>("Sound").isOn);
    }

    [Fact]
    public void EscapeQuitsOnlyInTheMainMenu()
    {
        // Escape in Level1 prints nothing; in the main menu it quits and sets hasQuit.
        Assert.DoesNotContain("Quit", Play(3, "key Escape"));
        Assert.Contains("Quit", Play(0, "key Escape"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FirstRunUnlocksOneLevelAndOnlyTheNewestStageRaisesLevel()
    {
        Play(0, "click Play");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(Find<Button>("1").interactable);
        // Level 2 leaves button "2" locked, so the click changes nothing and scene 1 stays loaded.
        Run("click 2");
        Assert.Equal(1, Application.loadedLevel);

        // Nine kills finish stage 0 (3 waves of 3), the newest stage on a first run, which raises
        // Level to 3; replaying stage 0 leaves Level there.
        Play(3, "send GameManager EnemyCount 9");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Play(3, "send GameManager EnemyCount 9");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Play(1);
        Assert.True(Find<Button>("2").interactable);
    }

    [Fact]
    public void PickingALevelShowsLoadingAndLoadsItsStageAndBackGoesToTheMainMenu()
    {
        PlayerPrefs.SetInt("Level", 3);
        Play(1);
        // The click is invoked directly and checked before any frame: the panels swap at once, but
        // the load waits for the frame Run() runs.
        Find<Button>("2").onClick();
        Assert.Null(Find("LevelPanel"));
        Assert.NotNull(Find("Loading"));
        Assert.Contains("Scene Level1 loaded", Run());
        Assert.Equal(1, PlayerPrefs.GetInt("Levelup"));
        Assert.NotNull(Find("Stage1"));

        Assert.Contains("Interstitial shown", Play(1, "click Back"));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Theory]
    [InlineData(0, 15, 9)]
    [InlineData(1, 9, 12)]
    [InlineData(2, 6, 15)]
    [InlineData(3, 7, 15)]
    [InlineData(4, 8, 18)]
    [InlineData(5, 8, 18)]
    public void StageHandsOverControlAfterItsIntro(int stage, int intro, float target)
    {
        PlayerPrefs.SetInt("Levelup", stage);
        // One second short of the intro, the stage's intro camera is still up and the player has
        // no controls.
        Play(3, "wait " + (intro - 1));
        Assert.NotNull(Find("Stage" + stage));
        Assert.NotNull(Find("IntroCamera" + stage));
        Assert.Null(Find("JoyStick"));
        Assert.False(Waypoints.inPlayerInRange);

        Run("wait 1");
        Assert.Null(Find("IntroCamera" + stage));
        Assert.NotNull(Find("JoyStick"));
        Assert.NotNull(Find("Shoot"));
        Assert.True(Waypoints.inPlayerInRange);
        // The player is moved to its stage's point, so for stage 2 it goes to Point2 at (20, 0,
        // 10).
        Assert.Equal(Find("Point" + stage).transform.position, Find("Player").transform.position);
        Assert.Equal(target, Find<Slider>("EnemyHealth").maxValue);
        Assert.Equal(target, Find<Slider>("EnemyHealth").value);
        Assert.Equal(200, Find<Slider>("PlayerHealth").value);
    }

    [Fact]
    public void ChangeLevelSwapsTheStagesAndRestartsTheIntro()
    {
        Play(3, "wait 15", "send GameManager CalculatePlayerHealth 50");
        PlayerPrefs.SetInt("Levelup", 1);
        // Levelup is set first, so the change picks stage 1, whose enemy total is 12, and the
        // intro starts again without the Shoot button.
        Run("send GameStart ChangeLevel 1");
        Assert.Null(Find("Stage0"));
        Assert.NotNull(Find("Stage1"));
        Assert.NotNull(Find("IntroCamera1"));
        Assert.Null(Find("Shoot"));
        Assert.Equal(12, Find<Slider>("EnemyHealth").value);
        Assert.Equal(150, Find<Slider>("PlayerHealth").maxValue);
    }

    [Fact]
    public void EnemyDiesOnlyBelowZeroAndLeavesABody()
    {
        // Damage equal to the 100 hit points leaves the enemy alive at 0; one more point kills it.
        Play(3, "wait 15", "send Enemy ApplyDamage 100", "send HealthBar DecreaseValue");
        var enemy = Find<EnemyDie>("Enemy");
        Assert.Equal(0, enemy.Enemy_hp);
        Assert.Equal(new Vector3(0.77f, 1, 1), Find("HealthBar").transform.localScale);

        Run("send Enemy ApplyDamage 1");
        Assert.False(enemy);
        Assert.Equal(8, Find<Slider>("EnemyHealth").value);
        // The destroyed enemy's Transform stays readable, so its last position can be compared
        // with the body's.
        Assert.Equal(enemy.transform.position, Find("DeadEnemy(Clone)").transform.position);
    }

    [Theory]
    [InlineData(0, 3, 9)]
    [InlineData(1, 4, 12)]
    [InlineData(2, 5, 15)]
    [InlineData(3, 5, 15)]
    [InlineData(4, 6, 18)]
    [InlineData(5, 6, 18)]
    public void KillThresholdsAdvanceWavesThenCompleteTheLevel(int stage, int step, int complete)
    {
        // Level at stage plus 2 makes this stage the newest one, the only case where completing it
        // raises Level.
        PlayerPrefs.SetInt("Levelup", stage);
        PlayerPrefs.SetInt("Level", stage + 2);
        // For stage 0, 3 kills reach the first threshold and Wave1 appears 4 seconds later: absent
        // at 3.9 and present at 4.0.
        Play(3, "send GameManager EnemyCount " + step, "wait 3.9");
        Assert.Null(Find("Wave0"));
        Assert.Null(Find("Wave1"));
        Run("wait 0.1");
        Assert.NotNull(Find("Wave1"));
        Run("send GameManager EnemyCount " + step, "wait 4");
        Assert.NotNull(Find("Wave2"));

        // For stage 0, 9 − 6 − 1 = 2 more kills leave one enemy and Level unchanged; the last kill
        // raises Level within 2.9 seconds, and the LevelUp menu follows at 3 seconds, freezing
        // time.
        Run("send GameManager EnemyCount " + (complete - 2 * step - 1), "wait 3");
        Assert.Equal(stage + 2, PlayerPrefs.GetInt("Level"));
        Run("send GameManager EnemyCount 1", "wait 2.9");
        Assert.Equal(stage + 3, PlayerPrefs.GetInt("Level"));
        Assert.Null(Find("LevelUp"));
        Run("wait 0.1");
        Assert.NotNull(Find("LevelUp"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealthBelowZeroOpensGameOverOnce()
    {
        // 200 damage takes health exactly to 0, which is not yet game over; the next point makes
        // it negative.
        Play(3, "wait 15", "send GameManager CalculatePlayerHealth 200");
        Assert.Equal(0, Find<Slider>("PlayerHealth").value);
        var output = Run("wait 2", "send GameManager CalculatePlayerHealth 1", "wait 1.9");
        // Two pieces mean the interstitial was shown exactly once.
        Assert.Equal(2, output.Split("Interstitial shown").Length);
        Assert.Null(Find("GameOver"));
        Run("wait 0.1");
        Assert.NotNull(Find("GameOver"));
        Assert.Equal(0, Time.timeScale);
        // Once the game is over, more damage shows no further interstitial.
        Assert.DoesNotContain("Interstitial shown", Run("send GameManager CalculatePlayerHealth 1", "wait 2"));
    }

    [Fact]
    public void AFrozenGameHoldsTheWaveAndMenuTimers()
    {
        // The kill and the damage start their timers in zero-length frames; the pause then freezes
        // the clock, so wait 5 adds no time.
        Play(3, "send GameManager EnemyCount 3", "send GameManager CalculatePlayerHealth 201", "click Pause", "wait 5");
        Assert.Null(Find("Wave1"));
        Assert.Null(Find("GameOver"));
        Run("click Resume", "wait 2");
        Assert.NotNull(Find("GameOver"));
        // Two running seconds open GameOver but fall short of the 4 seconds the next wave needs.
        Assert.Null(Find("Wave1"));
    }

    [Fact]
    public void PauseMenuFreezesResumesRetriesAndLeaves()
    {
        Play(3, "click Pause");
        Assert.NotNull(Find("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        Run("click Resume");
        Assert.Null(Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Scene Level1 loaded", Run("click Pause", "click Retry"));
        Run("click Pause", "click Main");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverMenuRetriesAndLeaves()
    {
        // LoadMenu 2 opens the GameOver menu directly, as index 2 of the manager's menus.
        Assert.Contains("Scene Level1 loaded", Play(3, "send GameManager LoadMenu 2", "click Retry"));
        Run("send GameManager LoadMenu 2", "click Main");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelUpMenuPlaysTheNextStageUntilTheLastOne()
    {
        Play(3, "send GameManager LoadMenu 3", "click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("Levelup"));
        Assert.NotNull(Find("Stage1"));
        Assert.Contains("Scene Level1 loaded", Run("send GameManager LoadMenu 3", "click Retrys"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levelup"));
        Run("send GameManager LoadMenu 3", "click Main");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        PlayerPrefs.SetInt("Levelup", 5);
        Play(3, "send GameManager LoadMenu 3", "click Next");
        // At the last stage, 5, Next goes back to the main menu.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuPanelsSwapAndOpenTheStorePage()
    {
        Assert.Contains("Activity indicator started", Play(0, "send MenuController PlayButton"));
        Assert.Null(Find("MenuPanel"));
        Assert.NotNull(Find("SelectionPanel"));

        Play(0, "send MenuController OptionButton");
        Assert.NotNull(Find("OptionPanel"));
        Run("send MenuController OptionRev");
        Assert.NotNull(Find("MenuPanel"));
        Assert.Null(Find("OptionPanel"));
        var output = Run("send MenuController MoreApps", "send MenuController Rateme");
        // Three pieces mean the store page was opened twice, once by MoreApps and once by Rateme.
        Assert.Equal(3, output.Split("OpenURL https://play.google.com/store/apps/developer?id=Example+Games").Length);
    }

    [Fact]
    public void HudHidesAndShowsTheJoyStick()
    {
        Play(3, "wait 15", "send Hud hide_hund");
        Assert.Null(Find("JoyStick"));
        Run("send Hud show_hud");
        Assert.NotNull(Find("JoyStick"));
    }
}
