/*
 * Tests the level flow end to end. Build sets the TempData a stage pick would leave, lets a setup
 * action change saves or TempData, then loads the persistent and Level scenes, while Engine.Run
 * advances time so the spawn delay, timers and animations play out. The tests read private state
 * through Inspector, such as the timer's clear time and digit images, and check saved results, BGM
 * names and animator triggers. Put moves the hero one frame at a time, which drives the section,
 * checkpoint, pit and camera triggers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level flow: LevelManager start, victory and lose, sections and checkpoints, the game timer,
/// pits, the camera, pause and hit pause, and input.
/// </summary>
public class LevelTests : GameTest
{
    static LevelManager Manager => Singleton<LevelManager>.Instance;
    static GameTimer Timer => Singleton<GameTimer>.Instance;

    /// <summary>
    /// The Level scene of stage, built and woken but not started, as a stage pick leaves it; setup
    /// changes the saves or TempData before, as an earlier run would.
    /// </summary>
    internal static LevelManager Build(int stage = 0, Action setup = null)
    {
        // The stage and character are set before LoadLevel, and setup runs after it, so whatever
        // setup writes overrides what LoadLevel put in TempData.
        TempData.SetStageID(stage);
        TempData.SetCharacterID(0);
        TempData.LoadLevel();
        setup?.Invoke();
        Scenes.Persistent();
        return Scenes.Level();
    }

    /// <summary>Moves the hero there and runs one frame, so the triggers it now overlaps fire.</summary>
    internal static void Put(GameObject hero, float x, float y)
    {
        hero.transform.position = new Vector3(x, y, 0);
        Engine.Step();
    }

    /// <summary>
    /// The clip can be null when no BGM has started, so the name comes back null instead of
    /// throwing.
    /// </summary>
    internal static string Bgm() => ((AudioSource)Inspector.Get(PersistentSingleton<SoundManager>.Instance, "AudioSourceBGM")).clip?.name;

    internal static Animator Anim(object target, string field) => (Animator)Inspector.Get(target, field);

    static float ClearTime() => (float)Inspector.Get(Timer, "clearTime");

    /// <summary>
    /// Each timer digit image adds the part of its sprite name after the first five characters, so
    /// a sprite named digit5 adds 5; an empty image adds "-". For example "0205" is two minutes and
    /// five seconds, and "----" means no sprites are shown.
    /// </summary>
    static string Digits()
    {
        string s = "";
        foreach (Image image in (Image[])Inspector.Get(Timer, "images"))
        {
            s += image.sprite == null ? "-" : image.sprite.name.Substring(5);
        }
        return s;
    }

    #region Level
    [Fact]
    public void StartLaysOutTheButtonsPlaysTheStageBgmAndSpawnsTheHeroAtTheCheckpointAfterOneSecond()
    {
        // The checkpoint saved in setup decides where play starts: section Tilemap1, with the hero
        // at (3, 0).
        LevelManager level = Build(1, () =>
        {
            SaveData.SaveCurrentOptions(0.7f, 0.7f, true, false, true, 3, 2);
            TempData.CheckPoint(0, 1, 3, 0);
        });
        // At 0.9 s the hero has not spawned and the clear time is still 0; by 1.1 s both have
        // changed, so the spawn comes about one second in.
        Engine.Run(0.9f);

        float[] x = new float[5];
        for (int i = 0; i < 5; i++)
        {
            x[i] = level.controlBtn[i].localPosition.x;
        }
        // The control buttons' x positions follow the options saved in setup.
        Assert.Equal(new float[] { 12, 20, -12, -20, -12 }, x);
        Assert.Equal("jojoBgm6", Bgm());
        Assert.Equal("Tilemap1(Clone)", Singleton<TilemapManager>.Instance.currTilemap.name);
        Assert.Null(level.player);
        Assert.Equal(0f, ClearTime());

        Engine.Run(0.2f);
        Assert.NotNull(level.player);
        Assert.Equal(new Vector2(3, 0), (Vector2)level.player.transform.position);
        Assert.True(ClearTime() > 0);
    }

    [Theory]
    [InlineData(3600f, false)]
    [InlineData(60f, true)]
    public void VictorySavesTheBetterTimeAndTheAchievementThenShowsTheWin(float saved, bool savedIsBetter)
    {
        SaveData.StageCleard(0, new StageResult(saved, false));
        LevelManager level = Build(0, () => TempData.SetTempClearTime(83.456f));
        Engine.Run(1.2f);
        // When the saved 60 s is better it is kept; otherwise this run's time is saved rounded to
        // hundredths, for example 83.6561 × 100 = 8365.61, rounded to 8366, then / 100 = 83.66.
        float expected = savedIsBetter ? saved : Mathf.Round(ClearTime() * 100) / 100;

        level.Victory();
        Assert.Equal(expected, ReadAllText.StageResults().stageResults[0].ClearTime);
        Assert.Equal(1, ReadAllText.Achievements().Unlocks[0]);
        // The win UI waits about two seconds after Victory, so it is still off here and on after
        // 2.1 s.
        Assert.False(level.animWinUI.IsTriggerSet("on"));

        Engine.Run(2.1f);
        Assert.True(level.animWinUI.IsTriggerSet("on"));
        Assert.True(level.levelCanvas.IsTriggerSet("Victory"));
        Assert.Equal("victory0", Bgm());

        // The stage has ended: a late death does not lose it.
        level.Lose();
        Assert.False(level.levelCanvas.IsTriggerSet("Lose"));
        Assert.Equal("victory0", Bgm());
    }

    [Fact]
    public void HeroDeathLosesAndStopsTheTimer()
    {
        GameObject hero = Level();
        // Damage of 1000 empties the hero's HP, which loses the stage.
        hero.GetComponent<PlayerControl>().GetDamage(Vector2.zero, 1000, false, true);
        float stopped = ClearTime();
        Engine.Run(0.2f);

        // Reading the clear time 0.2 s after the death and finding it unchanged shows the timer
        // stopped on the lose.
        Assert.Equal(stopped, ClearTime());
        Assert.True(Manager.levelCanvas.IsTriggerSet("Lose"));
        Assert.True(Manager.animLoseUI.IsTriggerSet("on"));
        Assert.Equal("lose0", Bgm());
    }

    [Fact]
    public void LoseAgainstABossWithAVictoryPoseShowsTheLoseUiTwoSecondsLater()
    {
        GameObject hero = Level();
        AI boss = GameObject.FindGameObjectWithTag("AI").GetComponent<AI>();
        // Registering the boss as having a victory pose makes the loss play that pose first and
        // hold the lose UI back.
        Manager.IHaveVictoryAnim(boss);
        hero.GetComponent<PlayerControl>().UpdataHPdeath();

        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("Victory"));
        // 1.9 s is just short of the two-second delay and 2.1 s just past it.
        Engine.Run(1.9f);
        Assert.False(Manager.animLoseUI.IsTriggerSet("on"));
        Engine.Run(0.2f);
        Assert.True(Manager.animLoseUI.IsTriggerSet("on"));
    }

    /// <summary>
    /// Stage 32 is the mini-game with the countdown: it starts on mini-game map 100, shows 50, counts
    /// the last five seconds, and at 0 fires the confetti and wins, keeping the better points
    /// (3600 = not yet played), with the Level scene's car.
    /// </summary>
    [Theory]
    [InlineData(3600f, 0f)]
    [InlineData(7f, 7f)]
    public void MiniGameCountdownReachingZeroWinsAndSavesThePoints(float saved, float expected)
    {
        // The saved entry for stage 32 is either the 3600 marker or a real 7; the run itself earns
        // 0. So 0 replaces the marker, but 7 is kept over 0.
        SaveData.StageCleard(32, new StageResult(saved, false));
        LevelManager level = Build(32);
        Engine.Step();
        Assert.Equal("MiniGame0(Clone)", Singleton<TilemapManager>.Instance.currTilemap.name);
        Assert.Equal("--50", Digits());
        Assert.Equal("gameBgm2", Bgm());

        // Steps of 0.25 s keep the long run cheap; after 46.5 s the display reads 05 and the
        // countdown image shows digit5, while the confetti is still off.
        Engine.Run(46.5f, 0.25f);
        Image countdown = (Image)Inspector.Get(Timer, "countdownImg");
        Assert.Equal("digit5", countdown.sprite.name);
        Assert.Equal("--05", Digits());
        Assert.False(Singleton<ConfettiManager>.Instance.transform.GetChild(0).gameObject.activeSelf);

        // After 4.5 s more the countdown has reached its last digit image, so the confetti, the
        // mini-game win BGM and the win UI have all fired.
        Engine.Run(4.5f, 0.25f);
        Assert.Equal("digit1", countdown.sprite.name);
        Assert.True(Singleton<ConfettiManager>.Instance.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("miniGameSystem0", Bgm());
        Assert.True(level.animWinUI.IsTriggerSet("on"));
        Assert.Equal(expected, ReadAllText.StageResults().stageResults[32].ClearTime);
    }

    /// <summary>
    /// As a player goes: stage select's character screen picks Kakyoin and the loading screen
    /// opens the level with him; the level's character screen shows Jolyne's skills, then restarts
    /// the stage with Tanjirou in skin 1.
    /// </summary>
    [Fact]
    public void TheCharacterScreensOfStageSelectAndTheLevelSpawnTheHeroPicked()
    {
        // Starting from stage select, not Build, follows the player's path: the loading screen
        // runs before the level opens.
        Scenes.Persistent();
        Scenes.StageSelect();
        Engine.Step();
        CharacterUI character = UnityEngine.Object.FindObjectOfType<CharacterUI>();
        character.BtnChar(1);
        character.BtnToLevel();
        // 3.2 s covers the loading screen and the hero's spawn delay.
        Engine.Run(3.2f);
        Assert.IsType<Kakyoin>(Manager.player.GetComponent<PlayerControl>());
        Assert.True(ClearTime() > 0);

        character = UnityEngine.Object.FindObjectOfType<CharacterUI>();
        character.BtnChar(6);
        // Upgrade opens the skill menu, whose first node's text is checked against the skills of
        // the hero chosen above.
        character.BtnUpgrade();
        Assert.True(Singleton<SkillMenu>.Instance != null);
        SkillNode[] nodes = (SkillNode[])Inspector.Get(Singleton<SkillMenu>.Instance, "skillNodes");
        Assert.Equal("+30生命值", ((Text)Inspector.Get(nodes[0], "nodeDescription")).text);
        character.BtnChar(5);
        // A second pick with skin 1 restarts the level; within 1.3 s the new hero has spawned.
        character.BtnSkin(1);
        character.BtnToLevel();
        Engine.Run(1.3f);
        Assert.IsType<Tanjirou>(Manager.player.GetComponent<PlayerControl>());
    }

    [Fact]
    public void MiniGameVehicleCrashLosesWithTheMiniGameLoseBgm()
    {
        LevelManager level = Build(32);
        Engine.Run(1.2f);

        // The mini-game's hero is a car; damage of 10 crashes it and loses the stage.
        level.player.GetComponent<CarControl>().GetDamage(Vector2.zero, 10, false, true);
        Assert.Equal("miniGameSystem1", Bgm());
        Assert.True(level.animLoseUI.IsTriggerSet("on"));
        // A loss leaves the saved result at the 3600 marker.
        Assert.Equal(3600f, ReadAllText.StageResults().stageResults[32].ClearTime);
    }
    #endregion

    #region Sections and checkpoints
    /// <summary>
    /// Sections chain: a SetupTilemap two levels under a section root places the next one at v2
    /// from that root; an UninstallTilemap removes the section before the current one.
    /// </summary>
    [Fact]
    public void SectionTriggersLoadTheNextSectionFromTheirRootAndUnloadThePreviousOne()
    {
        GameObject hero = Level();
        TilemapManager tilemaps = Singleton<TilemapManager>.Instance;
        // The second section is placed at (60, 0), and its trigger lies at local 20 under a
        // Triggers child, so the hero reaches it at world x 80.
        Manager.SetupTilemap(1, new Vector2(60, 0));
        GameObject second = tilemaps.currTilemap;
        GameObject setup = Scenes.Node("SetupTilemap", Scenes.Node("Triggers", second), 20, 0);
        setup.AddComponent<BoxCollider2D>().isTrigger = true;
        // v2 counts from the section root two levels up, so the next section goes to (60, 0) +
        // (60, 2) = (120, 2).
        Scenes.Add<SetupTilemap>(setup, "ID", 2, "v2", new Vector2(60, 2));

        Put(hero, 80, 0);
        Assert.Equal("Tilemap2(Clone)", tilemaps.currTilemap.name);
        Assert.Equal(new Vector3(120, 2, 0), tilemaps.currTilemap.transform.position);
        // Loading a section replaces the camera's zones with the new section's own, six of them
        // here.
        Assert.Equal(6, Singleton<CameraController>.Instance.cameraTriggers.Length);
        // Leaving the trigger and walking back in must not load a second copy of the section.
        Put(hero, 70, 0);
        Put(hero, 80, 0);
        Assert.Equal(1, FindCount("Tilemap2(Clone)"));

        // The uninstall trigger sits at local (2, 0) in the section at (120, 2), which is world
        // (122, 2).
        GameObject uninstall = Scenes.Node("UninstallTilemap", tilemaps.currTilemap, 2, 0);
        uninstall.AddComponent<BoxCollider2D>().isTrigger = true;
        uninstall.AddComponent<UninstallTilemap>();
        Put(hero, 122, 2);
        // The section before the current one, the one at 60, is destroyed, while the first section
        // and the current one stay.
        Assert.True(second == null);
        Assert.Equal(1, FindCount("Tilemap0(Clone)"));
        Assert.Equal("Tilemap2(Clone)", tilemaps.currTilemap.name);
    }

    /// <summary>
    /// Counts only root objects with the name, so children that share the name are left out.
    /// </summary>
    static int FindCount(string name)
    {
        int n = 0;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            n += t.parent == null && t.name == name ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void CheckpointRestartsTheLevelOnItsSectionAtItsPlaceWithTheClearTimeKept()
    {
        GameObject hero = Level();
        Manager.SetupTilemap(2, new Vector2(60, 0));
        Engine.Run(0.5f);
        float reached = ClearTime();
        // The checkpoint sits 12 into the section placed at 60, so the hero reaches it at x 72.
        Put(hero, 72, 0);
        CheckPoint checkPoint = Singleton<TilemapManager>.Instance.currTilemap.GetComponentInChildren<CheckPoint>();

        Assert.True(Anim(checkPoint, "anim").IsTriggerSet("on"));
        Assert.Equal(0, TempData.GetCheckPointID());
        Assert.Equal(2, TempData.GetTilemapID());
        // The checkpoint saves its position within the section, so after the reload the section
        // sits at the origin and the hero spawns at (12, 0).
        Assert.Equal(new Vector2(12, 0), TempData.GetCheckPointV2());
        Assert.Equal(reached, TempData.GetTempClearTime());

        LoadScene.Level();
        Engine.Run(1.3f);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.Equal("Tilemap2(Clone)", Singleton<TilemapManager>.Instance.currTilemap.name);
        Assert.Equal(new Vector3(0, 0, 0), Singleton<TilemapManager>.Instance.currTilemap.transform.position);
        Assert.Equal(new Vector2(12, 0), (Vector2)Manager.player.transform.position);
        // The kept clear time goes on counting after the reload, but by less than the 0.5 s of
        // slack allowed.
        Assert.InRange(ClearTime(), reached, reached + 0.5f);
        // Respawning on the checkpoint already saved does not play it again.
        checkPoint = Singleton<TilemapManager>.Instance.currTilemap.GetComponentInChildren<CheckPoint>();
        Assert.False(Anim(checkPoint, "anim").IsTriggerSet("on"));
    }
    #endregion

    #region Game timer
    /// <summary>
    /// The displays are minutes then seconds, so 125 s shows 0205. 4000 s would be 66:40, yet the
    /// display stops at 6000. With the timer option off no digits show and the timer UI gets its
    /// Off trigger.
    /// </summary>
    [Theory]
    [InlineData(125f, true, "0205")]
    [InlineData(4000f, true, "6000")]
    [InlineData(125f, false, "----")]
    public void StopwatchResumesTheSavedTimeAndShowsMinutesAndSeconds(float saved, bool timerOn, string digits)
    {
        Build(0, () =>
        {
            SaveData.SaveCurrentOptions(0.7f, 0.7f, true, false, timerOn, 0, 0);
            TempData.SetTempClearTime(saved);
        });
        Engine.Run(1.2f);

        // Of the 1.2 s run, about 1 s passes before the spawn starts the timer, so the saved time
        // grows by roughly 0.2 s.
        Assert.InRange(ClearTime(), saved + 0.1f, saved + 0.3f);
        Assert.Equal(digits, Digits());
        Assert.Equal(!timerOn, Anim(Timer, "timerUIAnim").IsTriggerSet("Off"));
    }
    #endregion

    #region Pits
    /// <summary>
    /// A pit at x 20 whose floor is the ground's top, 4 wide, sending the hero back to (17, 0).
    /// </summary>
    static Abysm Pit()
    {
        // The pit box is 4 by 1 at (20, -1.5), so its top is at y -1; the start point at local
        // (-3, 1.5) gives the return spot (17, 0).
        GameObject pit = Scenes.Node("Abysm", null, 20, -1.5f);
        BoxCollider2D center = pit.AddComponent<BoxCollider2D>();
        center.size = new Vector2(4, 1);
        center.isTrigger = true;
        Abysm abysm = Scenes.Add<Abysm>(pit,
            "startPoint", Scenes.Node("StartPoint", pit, -3, 1.5f).transform,
            "center", center,
            "left", Scenes.Node("Left", pit).transform,
            "right", Scenes.Node("Right", pit).transform,
            "bottom", Scenes.Node("Bottom", pit, 0, -5).AddComponent<BoxCollider2D>());
        Scenes.Wake();
        Engine.Step();
        return abysm;
    }

    [Fact]
    public void PitCarriesTheHeroBackOnIggyAndCountsATry()
    {
        GameObject hero = Level();
        Abysm pit = Pit();
        AbysmManager manager = Singleton<AbysmManager>.Instance;
        // On start the pit places its left and right markers, at 17.5 and 22.5, 2.5 either side of
        // its x 20.
        Assert.Equal(17.5f, ((Transform)Inspector.Get(pit, "left")).position.x);
        Assert.Equal(22.5f, ((Transform)Inspector.Get(pit, "right")).position.x);

        // A fall uses up one try and the carry picks up the hero. The tries counter drops to 2,
        // while the tries image shows times3 during the carry and times2 once the hero is set
        // down.
        Put(hero, 20, -1);
        GameObject iggy = (GameObject)Inspector.Get(manager, "vehicles");
        Assert.Equal(2, manager.GetAbysmTimes());
        Assert.True(iggy.GetComponent<Animator>().IsTriggerSet("iggy"));
        Assert.Equal(hero.transform, iggy.transform.parent);
        Assert.Equal("times3", ((Image)Inspector.Get(manager, "timesUI")).sprite.name);

        Engine.Run(0.9f);
        Assert.Equal(new Vector2(17, 0), (Vector2)hero.transform.position);
        Assert.Equal(manager.transform, iggy.transform.parent);
        Assert.True(iggy.GetComponent<Animator>().IsTriggerSet("none"));
        Assert.Equal("times2", ((Image)Inspector.Get(manager, "timesUI")).sprite.name);
        // A carried fall costs no HP and does not lose the stage.
        Assert.Equal(100, hero.GetComponent<PlayerControl>().CurrentHP);
        Assert.False(Manager.levelCanvas.IsTriggerSet("Lose"));
    }

    /// <summary>
    /// A timed stun and freeze from before the fall, or from during it, gives the hero back neither
    /// control nor its falling body before Iggy sets it down.
    /// </summary>
    [Fact]
    public void TheCarryHoldsTheHeroThroughTimedHits()
    {
        GameObject hero = Level();
        Pit();
        // The first hit, at the hero's spawn point, stuns it for 0.3 s before the fall; the second
        // lands during the carry and ignores invulnerability.
        CombatTest.Hit(0, 0, 5, "Player1", "dur", 0.3f, "rigidbodyKinematic", true);
        Engine.Step();
        Put(hero, 20, -1);
        CombatTest.Hit(20, -1, 5, "Player1", "dur", 0.1f, "rigidbodyKinematic", true, "ignoreInvulnerable", true);
        Engine.Run(0.4f);
        // At 0.4 s both hits have run out, yet the carry still holds the hero without control and
        // with a kinematic body.
        Assert.False((bool)Inspector.Get(hero.GetComponent<PlayerControl>(), "control"));
        Assert.Equal(RigidbodyType2D.Kinematic, hero.GetComponent<Rigidbody2D>().bodyType);
        // Only after the hero is set down at (17, 0) do control and the dynamic body come back.
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(17, 0), (Vector2)hero.transform.position);
        Assert.True((bool)Inspector.Get(hero.GetComponent<PlayerControl>(), "control"));
        Assert.Equal(RigidbodyType2D.Dynamic, hero.GetComponent<Rigidbody2D>().bodyType);
    }

    /// <summary>
    /// With no tries left, or for a hero the pit's type does not carry (type 0: Dio, 4; type 1: all
    /// but gac), the pit kills and the stage is lost.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(3, 4, 0)]
    [InlineData(3, 0, 1)]
    public void PitKillsWithoutTriesOrForAHeroIggyDoesNotCarry(int tries, int heroId, int type)
    {
        // Rows: no tries left; hero 4, which type 0 does not carry; hero 0 under type 1. Each time
        // the fall kills and the try count stays as it was.
        GameObject hero = Level(0, heroId);
        Pit();
        AbysmManager manager = Singleton<AbysmManager>.Instance;
        Inspector.Set(manager, "times", tries);
        Inspector.Set(manager, "type", type);
        PlayerControl control = hero.GetComponent<PlayerControl>();

        Put(hero, 20, -1);
        Assert.Equal(0, control.CurrentHP);
        Assert.Equal(tries, manager.GetAbysmTimes());
        Assert.True(Manager.levelCanvas.IsTriggerSet("Lose"));
    }
    #endregion

    #region Camera
    [Theory]
    [InlineData(2560, 1080, 0.125f, 0f, 0.75f, 1f)]
    [InlineData(1024, 768, 0f, 0.125f, 1f, 0.75f)]
    public void CameraLetterboxesTo16By9(int width, int height, float x, float y, float w, float h)
    {
        // The screen size is set before Level() so the camera picks its rect when it starts up.
        Screen.width = width;
        Screen.height = height;
        Level();
        Rect rect = Camera.main.rect;
        // 2560 by 1080 is wider than 16:9, so 16/9 ÷ (2560/1080) = 0.75 of the width is used, with
        // bars of 0.125 at the sides. 1024 by 768 is taller, so 0.75 of the height is used, with
        // bars of 0.125 at top and bottom.
        Assert.Equal(x, rect.x, 3);
        Assert.Equal(y, rect.y, 3);
        Assert.Equal(w, rect.width, 3);
        Assert.Equal(h, rect.height, 3);
    }

    /// <summary>
    /// The section's first camera zone spans x -5..25 with bounds x 5..15, y 4; the second x 25..55
    /// with bounds x 35..45.
    /// </summary>
    [Fact]
    public void CameraFollowsTheHeroClampedToTheZoneItIsIn()
    {
        GameObject hero = Level();
        Transform camera = Camera.main.transform;
        // The hero starts at x 0, left of the bounds, so the camera is clamped to x 5 at height 4.
        Assert.Equal(new Vector3(5, 4, -10), camera.position);

        Put(hero, 12, 0);
        // One frame after the move the camera is between its old and new x, so it moves toward the
        // target over time rather than jumping.
        Assert.InRange(camera.position.x, 5.1f, 11.9f);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(12, 4, -10), camera.position);

        Put(hero, 20, 0);
        Engine.Run(0.5f);
        // x 20 is past the zone's right bound, so the camera stops at 15.
        Assert.Equal(new Vector3(15, 4, -10), camera.position);

        Put(hero, 30, 0);
        Engine.Run(0.5f);
        // x 30 is inside the second zone, where the left bound 35 clamps the camera.
        Assert.Equal(new Vector3(35, 4, -10), camera.position);
    }

    [Fact]
    public void CameraShakeMovesTheCameraThenPutsItBack()
    {
        Level();
        Transform camera = Camera.main.transform;
        Vector3 still = camera.position;
        // After a 0.2 s shake the camera must be back at exactly its old position.
        Singleton<CameraController>.Instance.CameraShake(0.2f, 1);
        Engine.Step();
        Assert.NotEqual(still, camera.position);
        Engine.Run(0.3f);
        Assert.Equal(still, camera.position);
    }
    #endregion

    #region Pause
    [Fact]
    public void PauseFreezesTimeTheTimerAndTheHeroUntilResumed()
    {
        GameObject hero = Level();
        TimeScale timeScale = Singleton<TimeScale>.Instance;
        timeScale.SetTimeScale0();
        float time = ClearTime();
        Input.SetAxis("Horizontal", -1);
        Input.Press("Horizontal");
        // With time stopped, holding left moves neither the hero nor the clear time.
        Engine.Run(0.5f);

        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(time, ClearTime());
        Assert.Equal(0f, hero.transform.position.x);

        timeScale.SetTimeScale1();
        Engine.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ClearTime() > time);
        // Once time runs again, the held left input moves the hero past x -1 within 0.5 s.
        Assert.True(hero.transform.position.x < -1);
    }

    [Fact]
    public void HitPauseSlowsTimeForItsRealDurationThenRestoresIt()
    {
        Level();
        // The pause lasts 0.1 s by the real clock, because scaled time is stopped while it runs.
        Singleton<TimeScale>.Instance.HitPause(0.1f, 0);
        Engine.Step();
        Assert.Equal(0f, Time.timeScale);
        Engine.Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
    }
    #endregion

    #region Input
    static InputManager Control => GameObject.Find("Control").GetComponent<InputManager>();

    /// <summary>
    /// Reads the InputManager property named by button through reflection, so names from the test
    /// data map straight onto properties.
    /// </summary>
    static InputManager.ButtonStates State(string button) => (InputManager.ButtonStates)typeof(InputManager).GetProperty(button).GetValue(Control);

    [Fact]
    public void KeyboardAxesAndButtonsDriveTheButtonStatesAndTheHero()
    {
        GameObject hero = Level();
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        Engine.Step();
        // D is pressed a frame after the arrow, so it is first seen on its own frame.
        Input.Press("D");
        Engine.Run(0.5f);
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State("ArrowRight"));
        Assert.Equal(InputManager.ButtonStates.Off, State("ArrowLeft"));
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State("DButton"));
        Assert.True(hero.transform.position.x > 1);

        // After both are released, one frame brings the states to Off rather than leaving them
        // held.
        Input.Release("Horizontal");
        Input.Release("D");
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.Off, State("ArrowRight"));
        Assert.Equal(InputManager.ButtonStates.Off, State("DButton"));

        // A negative vertical axis counts as the down arrow only.
        Input.SetAxis("Vertical", -1);
        Input.Press("Vertical");
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State("ArrowDown"));
        Assert.Equal(InputManager.ButtonStates.Off, State("ArrowUp"));
    }

    /// <summary>
    /// A button pressed or released on the frame an arrow is first pressed counts, and turning back
    /// without letting go releases the arrow left behind.
    /// </summary>
    [Fact]
    public void ButtonsChangedWithAnArrowCountAndTurningBackReleasesTheOtherArrow()
    {
        GameObject hero = Level();
        Input.Press("B");
        Engine.Step();
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        // A press and a release in the same frame as the arrow's first press must each still
        // count.
        Input.Press("A");
        Input.Release("B");
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State("AButton"));
        Assert.Equal(InputManager.ButtonStates.Off, State("BButton"));

        // Swinging the axis to -1 and back to 1 without releasing must not leave ArrowLeft held,
        // and the hero keeps moving right.
        Input.SetAxis("Horizontal", -1);
        Engine.Step();
        Input.SetAxis("Horizontal", 1);
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.Off, State("ArrowLeft"));
        float x = hero.transform.position.x;
        Engine.Run(0.2f);
        Assert.True(hero.transform.position.x > x);
    }

    [Theory]
    [InlineData("ArrowRight", "ArrowRight")]
    [InlineData("ArrowLeft", "ArrowLeft")]
    [InlineData("ArrowUp", "ArrowUp")]
    [InlineData("ArrowDown", "ArrowDown")]
    [InlineData("BtnA", "AButton")]
    [InlineData("BtnB", "BButton")]
    [InlineData("BtnC", "CButton")]
    [InlineData("BtnD", "DButton")]
    public void OnScreenButtonGoesDownPressedUpOff(string name, string button)
    {
        Level();
        InputManager control = Control;
        // An exit while the button is up leaves it Off and does not give a ButtonUp.
        control.PointerExit(name);
        Assert.Equal(InputManager.ButtonStates.Off, State(button));

        // Enter sets ButtonDown at once, and the next frame turns it into ButtonPressed. Entering
        // again while held keeps it at ButtonPressed.
        control.PointerEnter(name);
        Assert.Equal(InputManager.ButtonStates.ButtonDown, State(button));
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State(button));
        control.PointerEnter(name);
        Assert.Equal(InputManager.ButtonStates.ButtonPressed, State(button));

        // Exit sets ButtonUp at once, and the next frame turns it into Off.
        control.PointerExit(name);
        Assert.Equal(InputManager.ButtonStates.ButtonUp, State(button));
        Engine.Step();
        Assert.Equal(InputManager.ButtonStates.Off, State(button));
    }
    #endregion
}
