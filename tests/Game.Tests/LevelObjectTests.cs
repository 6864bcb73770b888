/*
 * Tests the level's interactive objects by building each one in a bare level, waking it, then
 * moving the hero or calling its animation-event methods and checking animator triggers, spawned
 * objects and sound one-shots. Area and Woken build a trigger object and run its start-up, and
 * LevelTests.Put moves the hero and steps one frame so overlaps register. Each test starts from
 * Level(), so every object meets the same hero, ground and AI.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level's objects: doors and tilemap triggers, the boss intro volley, platforms,
/// placement helpers, the fader, dialogue box, tips and the in-level restart.
/// </summary>
public class LevelObjectTests : GameTest
{
    /// <summary>
    /// A trigger area 1x2 at (x, 0), the ground being at the hero's feet, with an animator; the
    /// caller adds its component and wakes it.
    /// </summary>
    static GameObject Area(string name, float x)
    {
        // The ground's top sits at the hero's feet, so a trigger at y 0 overlaps the hero whenever
        // the hero stands at the same x.
        GameObject go = Scenes.Node(name, null, x, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// Wake runs the start-up of everything added so far, and the single step lets it settle, so
    /// tests only probe an object after it is live.
    /// </summary>
    static GameObject Woken(GameObject go)
    {
        Scenes.Wake();
        Engine.Step();
        return go;
    }

    /// <summary>
    /// Reads the sound manager's private effects source; tests count its one-shots or read its
    /// clip.
    /// </summary>
    static AudioSource SE => (AudioSource)Inspector.Get(PersistentSingleton<SoundManager>.Instance, "AudioSourceSE");

    #region Doors and triggers
    /// <summary>
    /// Gate takes the type as data, so 0 and 1 choose its close and open triggers and its sound.
    /// The negative rows only choose a door class here: OneWay answers with "Open", GoAhead with
    /// "off", and neither is given a clip.
    /// </summary>
    [Theory]
    [InlineData(0, "Close")]
    [InlineData(1, "Open")]
    [InlineData(-1, "OneWay")]
    [InlineData(-2, "GoAhead")]
    public void DoorAnswersThePlayerOnceAndNoOneElse(int type, string trigger)
    {
        GameObject hero = Level();
        GameObject door = Area("Door", 20);
        AudioClip se = Scenes.Clip("gate");
        if (type >= 0)
        {
            Scenes.Add<Gate>(door, "animator", door.GetComponent<Animator>(), "type", type, "se", se);
        }
        else if (type == -1)
        {
            Scenes.Add<OneWay>(door, "animator", door.GetComponent<Animator>());
            trigger = "Open";
        }
        else
        {
            Scenes.Add<GoAhead>(door, "anim", door.GetComponent<Animator>());
            trigger = "off";
        }
        Animator animator = Woken(door).GetComponent<Animator>();

        // The level's AI stands inside the door first; its trigger must stay unset, so only the
        // player opens doors.
        LevelTests.Put(GameObject.FindGameObjectWithTag("AI"), 20, -0.5f);
        Assert.False(animator.IsTriggerSet(trigger));

        LevelTests.Put(hero, 20, 0);
        Assert.True(animator.IsTriggerSet(trigger));
        animator.ResetTrigger(trigger);
        // x 16 is well outside the door area at 20, so coming back is a fresh entry, and it still
        // must not fire again.
        LevelTests.Put(hero, 16, 0);
        LevelTests.Put(hero, 20, 0);
        Assert.False(animator.IsTriggerSet(trigger));
        // Only Gate was handed the clip, so exactly one gate sound is expected for types 0 and 1
        // and none otherwise.
        Assert.Equal(type >= 0 ? 1 : 0, SE.oneShots.FindAll(c => c == se).Count);
    }

    [Fact]
    public void CutsceneTriggerStopsTheHeroAndPlaysTheIntroWhoseKeyframeTintsTheScreen()
    {
        GameObject hero = Level();
        GameObject cutscene = Area("TTCutscene", 2);
        cutscene.AddComponent<TTCutscene>();
        Woken(cutscene);
        // Holding right for a full second would carry the hero past x 2 if the cutscene did not
        // stop it.
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        LevelTests.Put(hero, 2, 0);
        Engine.Run(1);

        Assert.Equal(2f, hero.transform.position.x);
        Assert.True(cutscene.GetComponent<Animator>().IsTriggerSet("Intro"));
        // SetColor is the intro's keyframe event; its float becomes the alpha of the world colour
        // tint.
        cutscene.SendMessage("SetColor", 0.5f);
        Assert.Equal(0.5f, ((Image)Inspector.Get(Singleton<TheWorldColorS>.Instance, "tint")).color.a);
    }

    [Fact]
    public void PopTriggerGivesThePlayerTheBuffToCarry()
    {
        GameObject hero = Level();
        GameObject pop = Area("TTPop", 20);
        Scenes.Add<TTPop>(pop, "buff", Scenes.Effect("Buff"));
        Woken(pop);
        LevelTests.Put(hero, 20, 0);

        // The buff is instantiated as a child of the hero, which keeps it on the hero as the hero
        // moves.
        Transform buff = hero.transform.Find("Buff(Clone)");
        Assert.NotNull(buff);
        Assert.Equal(hero.transform.position, buff.position);
    }

    [Fact]
    public void ShootTriggerWatchingUnitsActsWhenTheLastOneDies()
    {
        Level();
        Unit[] units = { Scenes.Enemy(null, 30, -0.5f), Scenes.Enemy(null, 34, -0.5f) };
        GameObject wall = Scenes.Node("FlameWall");
        // With UnitsDeath the trigger watches the listed units instead of waiting for the hero to
        // touch it.
        TTShoot shoot = Scenes.Add<TTShoot>(wall, "triggerType", TilemapTrigger.TriggerType.UnitsDeath, "units", units);
        shoot.shootType = TTShoot.ShootType.FlameWall;
        shoot.animator = wall.AddComponent<Animator>();
        Woken(wall);

        // The first kill leaves one watched unit alive, so Attack must not be set yet.
        units[0].GetDamage(Vector2.zero, 100, false, true);
        Assert.False(shoot.animator.IsTriggerSet("Attack"));
        units[1].GetDamage(Vector2.zero, 100, false, true);
        Assert.True(shoot.animator.IsTriggerSet("Attack"));
    }

    [Fact]
    public void BossIntroFiresItsVolleyOnThePlayerThenClearsItAway()
    {
        GameObject hero = Level();
        GameObject bullet = Engine.NewPrefab("Volley");
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Scenes.Add<BulletVelocity>(bullet, "Speed", 10f, "rotation", true);
        GameObject intro = Area("BossIntroArtistic", 20);
        // The same prefab fills all six slots; each AnimFire call below picks one slot by its
        // index.
        GameObject[] bullets = { bullet, bullet, bullet, bullet, bullet, bullet };
        // ShootPoint sits 3 above the intro at x 20, so every bullet spawns at (20, 3).
        Scenes.Add<BossIntroArtistic>(intro, "animator", intro.GetComponent<Animator>(),
            "shootPoint", Scenes.Node("ShootPoint", intro, 0, 3).transform, "bulletVelocities", bullets);
        Woken(intro);
        LevelTests.Put(hero, 20, 0);
        Assert.True(intro.GetComponent<Animator>().IsTriggerSet("Fire"));

        for (int i = 0; i < 6; i++)
        {
            intro.SendMessage("AnimFire", i);
        }
        BulletVelocity[] volley = Object.FindObjectsOfType<BulletVelocity>();
        Assert.Equal(6, volley.Length);
        Assert.Equal(new Vector3(20, 3, 0), volley[0].transform.position);
        // At speed 10 a shot 60 degrees above the x axis gives (10 cos 60, 10 sin 60) = (5,
        // 8.660), which points it from the shoot point toward the hero.
        Assert.Equal(5f, volley[0].GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(8.660f, volley[0].GetComponent<Rigidbody2D>().velocity.y, 3);

        // AnimDestroy clears the volley and removes the intro itself; the step lets the destroys
        // take effect before the checks.
        intro.SendMessage("AnimDestroy");
        Engine.Step();
        Assert.Empty(Object.FindObjectsOfType<BulletVelocity>());
        Assert.True(intro == null);
    }
    #endregion

    #region Platforms and placement
    [Fact]
    public void PlatformCatcherCarriesThePlayerWhileItOverlaps()
    {
        GameObject hero = Level();
        GameObject platform = Scenes.Node("Platform", null, 0, -1);
        // The catcher's box is 2 by 1 at (0, -1) and collides only with the Player1 layer, which
        // the hero standing at the origin touches from the moment it wakes.
        Scenes.Add<PlatformCatcher>(platform, "size", new Vector2(2, 1), "Layers", (LayerMask)LayerMask.GetMask("Player1"));
        Woken(platform);
        Assert.Equal(platform.transform, hero.transform.parent);
        // The crate also lies in the catcher's mask and overlaps it; the hero's parent must still
        // clear once the hero itself has left.
        GameObject crate = Scenes.Node("Crate", null, 0.5f, -1);
        crate.layer = LayerMask.NameToLayer("Player1");
        crate.AddComponent<BoxCollider2D>();
        Woken(crate);

        LevelTests.Put(hero, 5, 0);
        Assert.Null(hero.transform.parent);
    }

    /// <summary>
    /// The drop at y -0.8 sits 0.2 lower than the one at -0.6, and only the lower one finds the
    /// ground within its ray; a hit spawns the effect and switches the drop off.
    /// </summary>
    [Theory]
    [InlineData(-0.8f, true)]
    [InlineData(-0.6f, false)]
    public void RaycastPlatformLandsOnlyWithinReachOfTheGround(float y, bool lands)
    {
        Level();
        GameObject drop = Scenes.Node("Drop", null, 3, y);
        Scenes.Add<RaycastPlatforms>(drop, "go", Scenes.Effect("Landed"));
        Woken(drop);

        Assert.Equal(!lands, drop.activeSelf);
        Assert.Equal(lands, GameObject.Find("Landed(Clone)") != null);
    }

    [Fact]
    public void SetInitXYSnapsToHalfUnitsAcrossAndWholeUnitsUp()
    {
        Level();
        // Across, 1.3 snaps to the nearest half unit, 1.5; upward, 2.6 snaps to the nearest whole
        // unit, 3.
        GameObject go = Scenes.Node("Snap", null, 1.3f, 2.6f);
        go.AddComponent<SetInitXY>();
        Woken(go);
        Assert.Equal(new Vector3(1.5f, 3, 0), go.transform.position);
    }

    [Fact]
    public void LookAtCameraTurnsToTheMainCamera()
    {
        Level();
        GameObject go = Scenes.Node("Sign", null, 5, 4);
        go.AddComponent<LookAtCamera>();
        Woken(go);
        // Rotating the local forward axis gives the way the sign faces. Only x and z are compared,
        // because those are the parts the assertions check.
        Vector3 facing = go.transform.rotation * new Vector3(0, 0, 1);
        Vector3 toCamera = (Camera.main.transform.position - go.transform.position).normalized;
        Assert.Equal(toCamera.x, facing.x, 3);
        Assert.Equal(toCamera.z, facing.z, 3);
    }
    #endregion

    #region Screen and messages
    [Fact]
    public void ScreenFaderFadesOutFromBlackAndSwitchesOff()
    {
        Level();
        GameObject go = Scenes.Node("Fader");
        ScreenFader fader = go.AddComponent<ScreenFader>();
        // The fader image starts inactive, so the check below also proves that FaderOn turns it
        // back on.
        fader.Fader = Scenes.Off(Scenes.Ui<Image>(go, "Image").gameObject).GetComponent<Image>();
        Woken(go);

        // False fades out: the colour starts as opaque black and its alpha falls to 0 over 0.5 s.
        fader.FaderOn(false, 0.5f);
        Assert.True(fader.Fader.gameObject.activeSelf);
        Assert.Equal(new Color(0, 0, 0, 1), fader.Fader.color);
        // At 0.3 s of 0.5 the fade is part way, so alpha lies strictly between 0 and 1.
        Engine.Run(0.3f);
        Assert.InRange(fader.Fader.color.a, 0.01f, 0.99f);
        Engine.Run(0.3f);
        Assert.Equal(new Color(0, 0, 0, 0), fader.Fader.color);
        Assert.False(fader.Fader.gameObject.activeSelf);
    }

    [Fact]
    public void DialogueBoxShowsALineForThreeSecondsFromTheLatestOne()
    {
        Level();
        DialogueBox dialogue = Singleton<DialogueBox>.Instance;
        GameObject box = (GameObject)Inspector.Get(dialogue, "box");
        Text text = (Text)Inspector.Get(dialogue, "dialogueText");

        dialogue.StartDialogue(5);
        Assert.False(box.activeSelf);
        dialogue.StartDialogue(220);
        Assert.True(box.activeSelf);
        Assert.Equal("dialogue220", text.text);
        Engine.Run(2);
        // A new line at 2 s restarts the three seconds: at 4 s the box is still up, though the
        // first line would have ended at 3 s, and it closes only after 5 s.
        dialogue.StartDialogueCustom("Muda");
        Engine.Run(2);
        Assert.True(box.activeSelf);
        Assert.Equal("Muda", text.text);
        Engine.Run(1.1f);
        Assert.False(box.activeSelf);
    }

    [Fact]
    public void DialogueBoxStaysOffWhenTheOptionIsOff()
    {
        Level();
        // With the dialogue option at 0, even a custom line never opens the box.
        TempData.SetDialogueBox(0);
        Singleton<DialogueBox>.Instance.StartDialogueCustom("Muda");
        Assert.False(((GameObject)Inspector.Get(Singleton<DialogueBox>.Instance, "box")).activeSelf);
    }

    [Fact]
    public void TipShowsItsTextForThreeSeconds()
    {
        Level();
        TipsManager tips = TipsManager.instance;
        GameObject tip = (GameObject)Inspector.Get(tips, "tips");

        tips.TipsOn(1);
        Assert.True(tip.activeSelf);
        Assert.Equal("tips1", ((Text)Inspector.Get(tips, "tipsText")).text);
        Engine.Run(3.1f);
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void MenuRestartStartsTheStageAfreshWithTimeRunning()
    {
        GameObject hero = Level();
        LevelTests.Put(hero, 12, 0);
        Assert.Equal(0, TempData.GetCheckPointID());
        // Time is paused first, so the restart must restore timeScale 1 by itself.
        Singleton<TimeScale>.Instance.SetTimeScale0();

        // Restart2 plays the system sound, clears the checkpoint to -1 and the kept clear time to
        // 0, then reloads; after 1.3 s the old hero is gone and a new one stands at the origin.
        Object.FindObjectOfType<MenuUI>().Restart2();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("systemSE0", SE.clip.name);
        Assert.Equal(-1, TempData.GetCheckPointID());
        Assert.Equal(0f, TempData.GetTempClearTime());
        Engine.Run(1.3f);
        Assert.True(hero == null);
        Assert.Equal(new Vector2(0, 0), (Vector2)Singleton<LevelManager>.Instance.player.transform.position);
    }
    #endregion
}
