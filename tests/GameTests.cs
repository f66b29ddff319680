/*
 * Plays the game through scripted command strings and checks scenes, saved prefs, the time scale
 * and on-screen text after each step. Every test runs Host.Start and sends its commands through
 * Play, with Enter and EnterAndClose building the common path from the level selection scene to a
 * theme's level. State is read back by object name through GameObject.Find, and through
 * PlayerPrefs, Time.timeScale and Application.loadedLevelName. Static state such as
 * LevelselectionNew.canUpgradeGun is shared between tests, and test parallelization is disabled
 * for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, played through the example's scenes and commands.</summary>
public class GameTests {
    /// <summary>
    /// Commands run strictly in the order given, so each one sees the scene the one before it left.
    /// </summary>
    static void Play(params string[] commands) {
        foreach (string command in commands) {
            Host.Run(command);
        }
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Find<GUIText>(name).text;
    static string Scene => Application.loadedLevelName;

    /// <summary>Enters a level of theme 1 as saved progress would, the help walkthrough already seen.</summary>
    static void Enter(int level, params string[] prefs) {
        Host.Start();
        // Setting firstTime to 1 marks the help walkthrough as seen, so closing the details panel
        // goes straight to play.
        Play("pref CurrentTheme 1", "pref firstTime 1", "load LevelselectionNew");
        // The extra prefs are set just before the level pref and the theme scene, so that scene
        // reads them as saved progress.
        Play(prefs);
        Play("pref Level " + level, "load Theme1");
    }

    /// <summary>Closes the details panel and waits until the first plane has come.</summary>
    static void EnterAndClose(int level, params string[] prefs) {
        Enter(level, prefs);
        Play("click crossBtn", "wait 4");
    }

    [Fact]
    public void LevelSelect_OpensAnUnlockedLevelThroughLoadingAndKeepsALockedOne() {
        Host.Start();
        // The selection scene is loaded a second time so that the unlock count, set after the
        // first load, is the one it shows.
        Play("pref CurrentTheme 1", "load LevelselectionNew", "pref LevelsUnlocked1 2", "load LevelselectionNew");
        Assert.Equal("Open", Find<SpriteRenderer>("Level2").sprite.name);
        Assert.Equal("Locked", Find<SpriteRenderer>("Level3").sprite.name);
        // A locked level does nothing when clicked, so the scene stays on the selection screen.
        Play("click Level3");
        Assert.Equal("LevelselectionNew", Scene);
        Play("click Level1");
        Assert.Equal("Loading", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Play("wait 4");
        Assert.Equal("Theme1", Scene);
    }

    [Fact]
    public void Loading_GrowsThePercentAndTheBarThenLoadsTheTheme() {
        Host.Start();
        // The percent and the bar width are sampled at 1.5 s and again at 2.0 s, and each must
        // have grown; by 4.0 s the theme has loaded.
        Play("pref CurrentTheme 2", "load LevelselectionNew", "click Level1", "wait 1.5");
        int percent = int.Parse(Text("LoadingPer").TrimEnd('%'));
        float width = Find<GUITexture>("Propgressbar").pixelInset.width;
        Play("wait 0.5");
        Assert.True(int.Parse(Text("LoadingPer").TrimEnd('%')) > percent);
        Assert.True(Find<GUITexture>("Propgressbar").pixelInset.width > width);
        Play("wait 2");
        Assert.Equal("Theme2", Scene);
    }

    [Fact]
    public void LevelStart_ShowsTheGoalWithTimeFrozen() {
        // A saved level of 0 is stored back as level 1, and the details panel shows level 1's
        // target of 2 with no time limit.
        Enter(0);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.Null(GameObject.Find("Level2"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(":\t2", Text("LDTargetText2"));
        Assert.Equal(":\tN/A", Text("LDTargetTime2"));

        // Level 5 is a bonus level: its target reads 0 and the details panel uses the bonus
        // background.
        Enter(5);
        Assert.Equal(":\t0", Text("LDTargetText2"));
        Assert.Equal("BonusPopUP", Find<GUITexture>("leveldetaisBG").texture.name);
    }

    [Fact]
    public void LevelStart_EasesALevelAfterFourCountedFailures() {
        // After four counted failures the goal is eased: level 3 gets a 1:30 time limit, and level
        // 1's target drops from 2 to 1.
        Enter(3, "pref levelfailcount 4");
        Assert.Equal(":\t1:30 s", Text("LDTargetTime2"));
        Enter(1, "pref levelfailcount 4");
        Assert.Equal(":\t1", Text("LDTargetText2"));
    }

    [Fact]
    public void CloseDetails_RunsTheHelpWalkthroughTheFirstTimeThenShowsTheHud() {
        Host.Start();
        // firstTime is not set here, so closing the panel starts the walkthrough; time runs but
        // the HUD, with its pause button, stays hidden until it ends.
        Play("pref CurrentTheme 1", "load LevelselectionNew", "pref Level 1", "load Theme1", "click crossBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("pauseBtn"));
        Play("wait 1.5");
        Assert.Equal("SHOOT", Text("introText"));
        Play("wait 2");
        Assert.Equal("ZOOM", Text("introText"));
        Play("wait 13");
        Assert.Null(GameObject.Find("introText"));
        Assert.Null(GameObject.Find("levelDatails"));
        Assert.NotNull(GameObject.Find("pauseBtn"));
    }

    [Fact]
    public void UpgradePage_OpensWhenAnUpgradeIsOfferedAndItsButtonsWork() {
        // The flag is static, so the finally block resets it to keep it from reaching later tests.
        LevelselectionNew.canUpgradeGun = true;
        try {
            Enter(1);
            Play("click crossBtn");
            Assert.NotNull(GameObject.Find("upgradeGunPage"));
            Assert.Null(GameObject.Find("levelDatails"));
            Assert.Equal(0, Time.timeScale);
            Play("click upgradeOKBtn");
            Assert.Equal("GunselectionNew", Scene);
            Assert.Equal(1, AudioListener.volume);

            Enter(1);
            // After closing, the page must reach y 1 within three decimal places by 1.1 s, and
            // time must run again.
            Play("click crossBtn", "click upgradeCloseBtn", "wait 1.1");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(1f, GameObject.Find("upgradeGunPage").transform.position.y, 3);
        } finally {
            LevelselectionNew.canUpgradeGun = false;
        }
    }

    [Fact]
    public void Pause_OpensResumesAndOpensTheStore() {
        EnterAndClose(1);
        Play("click pauseBtn");
        Assert.NotNull(GameObject.Find("pausePage"));
        Assert.Null(GameObject.Find("pauseBtn"));
        Assert.Equal(0, Time.timeScale);
        Play("click pauseReset");
        Assert.Null(GameObject.Find("pausePage"));
        Assert.Equal(1, Time.timeScale);
        // Escape toggles pause: the first press freezes time and the second restores it.
        Play("key Escape");
        Assert.Equal(0, Time.timeScale);
        Play("key Escape");
        Assert.Equal(1, Time.timeScale);

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured to catch the line that the OpenURL stub prints; the old
        // writer is put back even if the commands throw.
        Console.SetOut(output);
        try {
            Play("key Escape", "click pauseMoreBtn");
        } finally {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL market://", output.ToString());
    }

    [Fact]
    public void PauseHome_TurnsTheOneLastingMusicBackOnAndLoadsTheMenu() {
        Host.Start();
        Play("pref CurrentTheme 1", "pref firstTime 1", "load LevelselectionNew");
        GameObject music = GameObject.Find("BGMusic");
        // The music object found on the first selection load must still be the only one after two
        // more loads, and it is muted in the level.
        Play("load LevelselectionNew", "pref Level 1", "load Theme1");
        Assert.Single(PlayerLoop.Objects, o => o.name == "BGMusic");
        Assert.False(music.GetComponent<AudioSource>().enabled);
        Play("click crossBtn", "wait 2", "click pauseBtn", "click pauseHome");
        Assert.Equal("MenuNew", Scene);
        Assert.Same(music, GameObject.Find("BGMusic"));
        Assert.True(music.GetComponent<AudioSource>().enabled);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void PauseRetry_ReloadsTheLevelsScene() {
        Host.Start();
        Play("pref CurrentTheme 1", "pref firstTime 1", "load LevelselectionNew", "click Level1", "wait 4", "click crossBtn", "wait 2");
        GameManagerScript first = GameManagerScript.instance;
        // One 0.02 s step lets the pending load run at the end of a frame, so a new
        // GameManagerScript instance has replaced the first.
        Play("click pauseBtn", "click PauseRetry", "wait 0.02");
        Assert.Equal("Theme1", Scene);
        Assert.NotSame(first, GameManagerScript.instance);
        Assert.NotNull(GameManagerScript.instance);
    }

    [Fact]
    public void Hud_ShowsCountsAndTheCountdownRedForTheLastTenSeconds() {
        EnterAndClose(5);
        Assert.Equal(":0", Text("targetText"));
        Assert.Equal("3/5", Text("MaggBulletsText"));
        Assert.Equal("3", Text("BulletsText"));
        Assert.Equal("0", Text("CoinsText"));
        // The bonus level's countdown starts at 56 s; after 47 s it reads 00:09, which is inside
        // the last ten seconds, so it turns red.
        Assert.Equal("00:56", Text("timertext"));
        Assert.NotEqual(Color.red, Find<GUIText>("timertext").color);
        Play("wait 47");
        Assert.Equal("00:09", Text("timertext"));
        Assert.Equal(Color.red, Find<GUIText>("timertext").color);
    }

    [Fact]
    public void Win_LoadsTheCompleteSceneAndSavesTheCoins() {
        EnterAndClose(1, "pref levelfailcount 2");
        // Level 1 needs 2 hits at 100 coins each, so 200 coins are saved; the complete scene comes
        // between 4.8 s and 5.1 s after the second hit.
        Play("aim", "fire", "cease", "wait 1", "aim", "fire", "cease", "wait 4.8");
        Assert.Equal("Theme1", Scene);
        Play("wait 0.3");
        Assert.Equal("LevelcompleteNew", Scene);
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelfailcount"));

        EnterAndClose(5);
        // 57 s outlasts the bonus level's 56 s countdown, so running out of time on a bonus level
        // completes it.
        Play("wait 57");
        Assert.Equal("LevelcompleteNew", Scene);

        Enter(2);
        // Pressing A completes the level at once, even with the details panel still open.
        Play("key A");
        Assert.Equal("LevelcompleteNew", Scene);
    }

    [Fact]
    public void Fail_OnTheHighestUnlockedLevelIsCountedAndAnOlderOneIsNot() {
        // Three misses use all 3 bullets of level 1, which ends the level as failed.
        string[] threeMisses = { "fire", "cease", "wait 0.6", "fire", "cease", "wait 0.6", "fire", "cease", "wait 0.6" };
        EnterAndClose(2, "pref LevelsUnlocked1 2");
        Play(threeMisses);
        Assert.Equal("LevelFailNew", Scene);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("levelfailcount"));

        // Level 1 is below the highest unlocked level, 2, so its failure leaves the count at 1.
        EnterAndClose(1, "pref LevelsUnlocked1 2", "pref levelfailcount 1");
        Play(threeMisses);
        Assert.Equal("LevelFailNew", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("levelfailcount"));
    }

    [Fact]
    public void Shot_AimedHitIsCountedAndCostsABullet() {
        EnterAndClose(1);
        Assert.Equal("0/2", Text("targetText"));
        Play("aim", "fire", "cease");
        Assert.Equal("1/2", Text("targetText"));
        Assert.Equal("2", Text("BulletsText"));
        Assert.Equal("2/5", Text("MaggBulletsText"));
        Assert.Equal("100", Text("CoinsText"));
    }

    [Fact]
    public void Shot_MissCostsTheBulletOnly() {
        EnterAndClose(1);
        Play("fire", "cease");
        Assert.Equal("0/2", Text("targetText"));
        Assert.Equal("2", Text("BulletsText"));
        Assert.Equal("0", Text("CoinsText"));
    }

    [Fact]
    public void Shot_OnABonusLevelRaisesTheBonusCount() {
        EnterAndClose(5);
        Play("aim", "fire", "cease");
        Assert.Equal(1, GameManagerScript.instance.bonusCount);
        Assert.Equal(":1", Text("targetText"));
    }

    [Fact]
    public void Shot_IsHeldWhileTheGunReloads() {
        Enter(1);
        // Holding LeftControl sets the gun reloading, but no bullet is spent until the key is
        // released and 1.2 s pass.
        Play("click crossBtn", "aim", "hold LeftControl");
        Assert.True(Find<Gun>("Sniper").reloading);
        Assert.Equal(3, GameManagerScript.instance.NumofBullets);
        Play("release LeftControl", "wait 1.2", "aim", "hold LeftControl");
        Assert.Equal(2, GameManagerScript.instance.NumofBullets);
    }

    [Fact]
    public void Zoom_NarrowsTheViewAndASecondTapRestoresIt() {
        EnterAndClose(1);
        // The first tap sets zoom index 1, with a field of view of 30; the second returns to index
        // 0 and 60.
        Play("click ZoomScopeNew");
        Assert.Equal(1, Find<Gun>("Sniper").IndexZoom);
        Assert.Equal(30f, Camera.main.fieldOfView);
        Play("click ZoomScopeNew");
        Assert.Equal(0, Find<Gun>("Sniper").IndexZoom);
        Assert.Equal(60f, Camera.main.fieldOfView);
    }

    [Fact]
    public void Plane_FliesItsRouteInOrderAndIsGoneAfterTheLast() {
        Enter(1);
        Play("click crossBtn");
        GameObject plane = null;
        // The first loop waits up to 500 steps of 0.02 s, 10 s, for a plane to appear; the second
        // follows it for up to 100 s.
        for (int frame = 0; !plane && frame < 500; frame++) {
            Play("wait 0.02");
            plane = GameObject.Find("Plane(Clone)");
        }
        Transform[] route = plane.GetComponent<waypointscript>().wayPoints;
        int reached = 0;
        for (int frame = 0; plane && frame < 5000; frame++) {
            Play("wait 0.02");
            // Only the next point on the route is checked, so a point counts only once every
            // earlier one has been reached, within 0.01 units.
            if (plane && reached < route.Length && Vector3.Distance(plane.transform.position, route[reached].position) < 0.01f) {
                reached++;
            }
        }
        Assert.Equal(route.Length, reached);
        // The plane is checked through Unity's bool conversion, which is false once the object is
        // destroyed.
        Assert.False(plane);
    }

    [Fact]
    public void PlaneWaves_FlyTheLevelsFlightsAndFailTheLevelOnceAllEscaped() {
        EnterAndClose(1);
        HashSet<GameObject> planes = new HashSet<GameObject>();
        for (int second = 0; second < 80; second++) {
            // Planes are gathered into a set each second, so one that lasts several seconds counts
            // once; level 1 flies 3.
            planes.UnionWith(PlayerLoop.Objects.Where(o => o.name == "Plane(Clone)"));
            Play("wait 1");
        }
        Assert.Equal(3, planes.Count);
        Assert.Equal("LevelFailNew", Scene);
        Assert.Equal("Escaped", PlayerPrefs.GetString("LevelFailReason"));
    }

    [Fact]
    public void Rotor_SpinsAboutItsAxisAtItsRate() {
        EnterAndClose(1);
        Transform rotor = GameObject.Find("Enemy").transform.FindChild("Rotor");
        Vector3 before = rotor.localRotation * Vector3.forward;
        Play("wait 0.02");
        // The rotor spins at 800 degrees a second, so one 0.02 s step turns it 16 degrees, checked
        // to within 1 degree.
        Assert.Equal(800 * 0.02f, Vector3.Angle(before, rotor.localRotation * Vector3.forward), 1);
    }

    [Fact]
    public void CharacterActions_FireTransitAndSetTheirBoolOnce() {
        Enter(1);
        MainCharActions actions = Find<MainCharActions>("MainPlayer");
        actions.sitIdle = true;
        Play("wait 0.02");
        Animator animator = Find<Animator>("MainPlayer");
        Assert.True(animator.GetBool("Transit"));
        Assert.True(animator.GetBool("SitIdle"));
        Assert.False(animator.GetBool("IdleStand"));
        // The request flag is cleared once its animator bools are set, so the transition fires
        // only once.
        Assert.False(actions.sitIdle);
    }
}
