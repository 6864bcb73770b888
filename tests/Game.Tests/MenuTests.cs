/*
 * Drives the menus against a simulated engine. Each test seeds saves through SaveData or TempData,
 * builds the kept-on-load managers and a scene through Scenes, advances time with Engine.Step or
 * Engine.Run, and then reads private fields through Inspector to see what the UI shows and what
 * was written back. The helpers keep no state of their own: every test starts from the saves
 * folder its base class gives it and goes through Menu or Manager before reading any UI. Only
 * tests that write game data redirect Application.dataPath, through OwnData, and they always
 * restore it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game data, the title, stage select with its info panel, character select, the skill menu,
/// options, the loading screen, achievements and OpenURL.
/// </summary>
public class MenuTests : GameTest
{
    #region Helpers
    /// <summary>The kept-on-load managers and the stage select scene, woken and started.</summary>
    static StageSelectUI Menu()
    {
        // Managers are added before the scene and a single Step follows both, so every test reads
        // the UI only after both have been woken and started.
        Scenes.Persistent();
        StageSelectUI select = Scenes.StageSelect();
        Engine.Step();
        return select;
    }

    static T Get<T>(object target, string field)
    {
        // Looks a field up by name, so private serialized fields can be checked; the cast throws
        // if the field holds a different type.
        return (T)Inspector.Get(target, field);
    }

    static AudioSource Source(string name)
    {
        // The named sources used below are AudioSourceBGM, AudioSourceSE, AudioSourcePlayer and
        // AudioSourceBoss.
        return Get<AudioSource>(SoundManager.Instance, name);
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        // Returns null when no object of type T is loaded, which the title test relies on to check
        // that StartScene is gone.
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>Saves a 60 s clear for stages 0 to count - 1.</summary>
    static void Clear(int count)
    {
        // Clear(5) saves stages 0 to 4; the skill tests turn each saved clear into one displayed
        // skill point.
        for (int i = 0; i < count; i++)
        {
            SaveData.StageCleard(i, new StageResult(60f, false));
        }
    }

    static void Unlocked(params int[] slots)
    {
        // Each slot is 0 or 1; Unlocked(0, 0, 0, 1) sets only slot 3, the one that enables the
        // photo button.
        SaveData.SaveAchievement(new Achievements { Unlocks = slots });
    }

    static SkillNode[] Nodes()
    {
        return Get<SkillNode[]>(SkillMenu.Instance, "skillNodes");
    }

    static string Points()
    {
        // Points returns the displayed text, so tests compare against strings such as "3".
        return Get<Text>(SkillMenu.Instance, "skillPointCount").text;
    }

    /// <summary>A click on node i's purchase button; Unity sends none to a hidden or greyed-out button.</summary>
    static void Buy(int i)
    {
        // Without this check a test could buy a skill the menu offers no button for; the refusal
        // test relies on Buy(5) doing nothing.
        Button purchase = Get<Button>(Nodes()[i], "purchase");
        if (purchase.gameObject.activeInHierarchy && purchase.interactable)
        {
            SkillMenu.Instance.BtnPurchase(i);
        }
    }

    static int Owned(int hero, int skill)
    {
        // Indexes 0 to 4 map in order and every other index falls to the Jln getter, including 6
        // in the per-hero theory.
        switch (hero)
        {
            case 0: return TempData.GetJotSkillUnlocked(skill);
            case 1: return TempData.GetKakSkillUnlocked(skill);
            case 2: return TempData.GetPolSkillUnlocked(skill);
            case 3: return TempData.GetAvdSkillUnlocked(skill);
            case 4: return TempData.GetDioSkillUnlocked(skill);
            default: return TempData.GetJlnSkillUnlocked(skill);
        }
    }

    /// <summary>
    /// Runs test with Application.dataPath in the test's own folder, so the game data GameDataInit
    /// writes there leaves the copy beside the binaries as built.
    /// </summary>
    void OwnData(Action test)
    {
        // Restored in finally so that a failing assertion still leaves the built path for later
        // tests.
        string data = Application.dataPath;
        Application.dataPath = Path.Combine(saves, "data");
        try
        {
            test();
        }
        finally
        {
            Application.dataPath = data;
        }
    }

    static AchievementManager Manager()
    {
        // Same setup as Menu, but without a scene, so only the managers are woken.
        Scenes.Persistent();
        Scenes.Wake();
        Engine.Step();
        return AchievementManager.Instance;
    }
    #endregion

    #region Game data
    [Fact]
    public void GameDataInitWritesTheStageAndSkillTablesItShipsWith()
    {
        // Captured before OwnData redirects dataPath, so it points at the copy that was built.
        string shipped = Application.dataPath + "/Resources/Data/";
        OwnData(() =>
        {
            Scenes.Add<GameDataInit>(Scenes.Node("GameDataInit"));
            Scenes.Wake();
            Engine.Step();

            AllStageInfo stages = ReadAllText.AllStageInfo();
            Assert.Equal(34, stages.stageNum);
            Assert.Equal(34, stages.stageInfos.Length);
            Assert.Equal("卡兹", stages.stageInfos[33].Name);
            Assert.Equal(3, stages.stageInfos[32].GameType);
            AllSkillInfo skills = ReadAllText.AllSkillInfo();
            SkillInfo[][] tables = { skills.jotSkillInfo, skills.kakSkillInfo, skills.polSkillInfo, skills.avdSkillInfo, skills.dioSkillInfo, skills.jlnSkillInfo };
            Assert.All(tables, t => Assert.Equal(10, t.Length));
            Assert.Equal(50, skills.kakSkillInfo.Sum(s => s.Cost));
            Assert.Equal("移动攻击：\n流星指刺", skills.jotSkillInfo[4].Description);
            // The data the game and the other tests read is what this code writes.
            foreach (string file in new[] { "AllStageInfo.json", "AllSkillInfo.json" })
            {
                // Compares the whole text, so any change in formatting or order also fails.
                Assert.Equal(File.ReadAllText(shipped + file), File.ReadAllText(Application.dataPath + "/Resources/Data/" + file));
            }
        });
    }
    #endregion

    #region Title
    [Fact]
    public void TitleKeepsSavesWritesMissingOnesAndOpensStageSelectAfterOneSecond()
    {
        // A save written before the title opens checks that the title keeps existing saves, and
        // deleting Options checks that it writes the 0.7 default.
        SaveData.StageCleard(0, new StageResult(100f, false));
        File.Delete(ReadAllText.SavePath("Options"));
        OwnData(() =>
        {
            StartScene title = Scenes.Title();
            Engine.Step();
            Assert.Equal("menuBgm0", Source("AudioSourceBGM").clip.name);
            Assert.Equal(0.7f, ReadAllText.Options().BgmVolume, 3);
            Assert.Equal(100f, ReadAllText.StageResults().stageResults[0].ClearTime);

            title.BtnGameStart();
            Assert.Equal("systemSE0", Source("AudioSourceSE").clip.name);
            Assert.True(title.GetComponent<Animator>().IsTriggerSet("Exit"));
            // At 0.95 s no named scene is active yet and by 1.05 s stage select is, which pins the
            // one-second delay within 0.1 s.
            Engine.Run(0.95f);
            Assert.Equal("", SceneManager.GetActiveScene().name);
            Engine.Run(0.1f);
            Assert.Equal("StageSelect", SceneManager.GetActiveScene().name);
            Assert.NotNull(Find<StageSelectUI>());
            Assert.Null(Find<StartScene>());
        });
    }
    #endregion

    #region Stage select
    [Fact]
    public void StageSelectVoicesTheStageAndStoresItOnlyOnOK()
    {
        StageSelectUI select = Menu();
        Animator canvas = Get<Animator>(select, "canvasAnim");
        Assert.Equal("menuBgm1", Source("AudioSourceBGM").clip.name);

        select.SetStage(5);
        Assert.Equal("bossAnswer5", Source("AudioSourceBoss").clip.name);
        // SetStage only previews the stage and plays its voice line; the stored id changes only on
        // BtnOK.
        Assert.Equal(0, TempData.GetStageID());
        select.BtnOK();
        Assert.Equal(5, TempData.GetStageID());
        Assert.True(canvas.IsTriggerSet("toCharacter"));

        select.BtnInfo();
        Assert.True(canvas.IsTriggerSet("toInfo"));
        select.BtnOptions();
        Assert.True(canvas.IsTriggerSet("toOptions"));
        // The slider runs in tenths, so the default volume of 0.7 shows as 7.
        Assert.Equal(7f, Get<Slider>(Find<OptionsUI>(), "bgmSlider").value, 3);
    }
    #endregion

    #region Stage info
    [Fact]
    public void StageInfoShowsNamesTimesCompletenessAndThePhoto()
    {
        SaveData.StageCleard(0, new StageResult(125.7f, false));
        SaveData.StageCleard(32, new StageResult(42f, false));
        // Slot 3 set to 1 is what turns the photo button on.
        Unlocked(0, 0, 0, 1);
        Menu();
        StageInfoUI info = Find<StageInfoUI>();
        Text[] names = Get<Text[]>(info, "stageName");
        Text[] times = Get<Text[]>(info, "clearTime");
        Text[] main = Get<Text[]>(info, "main");

        Assert.Equal("阿布德尔", names[0].text);
        Assert.Equal("卡兹", names[33].text);
        // 125.7 s is 2 minutes plus 5.7 s, and the seconds are truncated to 5, giving 2:05.
        Assert.Equal("2:05", times[0].text);
        Assert.Equal("未通关", times[1].text);
        // Stage 32 has GameType 3, so its result is shown as 42g rather than as a time.
        Assert.Equal("42g", times[32].text);
        Assert.Equal("关卡进度    2/34", main[0].text);
        // A score stage counts toward completeness but adds no time.
        Assert.Equal("通关时长    2:05", main[1].text);
        Assert.Equal(2, TempData.GetStageCompleteness());
        Assert.True(Get<GameObject>(info, "btnPhoto").activeSelf);
    }

    [Theory]
    [InlineData(0, 3599.9f, "59:59", 1)]
    [InlineData(0, 9.99f, "0:09", 1)]
    [InlineData(0, 70f, "1:10", 1)]
    [InlineData(32, 3600f, "未通关", 0)]
    public void ClearTimeIsShownTruncatedAndOnly3600CountsAsNotCleared(int stage, float time, string shown, int completeness)
    {
        // 3599.9 gives 59:59 and 9.99 gives 0:09. Stage 32 saved with 3600 shows as not cleared
        // and adds nothing to completeness, and with no unlocks saved the photo button stays
        // hidden.
        SaveData.StageCleard(stage, new StageResult(time, false));
        Menu();
        StageInfoUI info = Find<StageInfoUI>();
        Assert.Equal(shown, Get<Text[]>(info, "clearTime")[stage].text);
        Assert.Equal(completeness, TempData.GetStageCompleteness());
        Assert.False(Get<GameObject>(info, "btnPhoto").activeSelf);
    }
    #endregion

    #region Character select
    [Fact]
    public void CharacterSelectRestoresTheHeroStoresSkinAndShowsLocks()
    {
        // Stored before the menu is built, so the screen must restore hero 5 with skin 1.
        TempData.SetCharacterID(5);
        TempData.SetSkinIDTan(1);
        Unlocked(1, 0, 1, 0);
        Menu();
        CharacterUI character = Find<CharacterUI>();
        Image[] portrait = Get<Image[]>(character, "imgChar");
        GameObject skinUI = Get<GameObject>(character, "skinUI");
        GameObject upgrade = Get<GameObject>(character, "btnUpgrade");
        Assert.True(skinUI.activeSelf);
        Assert.False(upgrade.activeSelf);
        Assert.Equal("tanSkin0", portrait[1].sprite.name);
        // With Unlocked(1, 0, 1, 0) a lock is shown exactly where the slot is 0.
        Assert.Equal(new[] { false, true, false, true }, Get<Image[]>(character, "lockChar").Select(l => l.gameObject.activeSelf));

        // The button is moved to x = 5 so that the checkmark's x shows it follows the chosen skin
        // button.
        Get<RectTransform[]>(character, "btnSkinTransform")[0].position = new Vector3(5, 0, 0);
        character.BtnSkin(0);
        Assert.Equal(0, TempData.GetSkinIDTan());
        // Skin 0 shows the hero's own sprite, char5, instead of tanSkin0.
        Assert.Equal("char5", portrait[1].sprite.name);
        Assert.Equal("地面C：头槌", Get<Text>(character, "howToPlay").text);
        Assert.Equal(5f, Get<Image>(character, "skinCheckmark").rectTransform.position.x);

        character.BtnChar(7);
        Assert.Equal(7, TempData.GetCharacterID());
        Assert.Equal("charAnswer7", Source("AudioSourcePlayer").clip.name);
        // Hero 7 hides both the skin picker and the upgrade button, while hero 0 shows the upgrade
        // button.
        Assert.False(skinUI.activeSelf || upgrade.activeSelf);
        character.BtnChar(0);
        Assert.True(upgrade.activeSelf);
        Assert.Equal("charT1_0", Get<Image>(character, "imgT1").sprite.name);

        // Picking the hero already shown replays nothing.
        Animator animator = Get<Animator>(character, "animator");
        animator.ResetTrigger("select");
        character.BtnChar(0);
        Assert.False(animator.IsTriggerSet("select"));
        Assert.Equal("charAnswer0", Source("AudioSourcePlayer").clip.name);

        character.BtnHowToPlayGroup(true);
        Assert.Equal(0f, Get<CanvasGroup>(character, "howToPlayGroup").alpha);
        character.BtnCharBack();
        Assert.True(Get<Animator>(character, "canvasAnim").IsTriggerSet("CharBack"));
    }
    #endregion

    #region Skill menu
    [Fact]
    public void BuyingASkillSpendsPointsAndTheHeroSpawnsWithIt()
    {
        // Five clears give 5 points; buying skill 0 leaves 3, so skill 0 costs 2.
        Clear(5);
        Menu();
        Find<CharacterUI>().BtnUpgrade();
        Assert.Equal("5", Points());
        Buy(0);
        Assert.Equal("3", Points());
        Assert.True(Get<GameObject>(Nodes()[0], "unlock").activeSelf);
        Assert.False(Get<Button>(Nodes()[0], "purchase").gameObject.activeSelf);

        // A new run reads the unlock back from the saves; skill 0 is +30 HP.
        Engine.Reset();
        // 130 is a base of 100 plus the +30 from skill 0, read on a fresh engine, so it comes from
        // the saves.
        GameObject hero = Level(0, 0);
        Assert.Equal(130, hero.GetComponent<Jotaro>().MaximumHP);
        Assert.Equal(130, hero.GetComponent<Jotaro>().CurrentHP);
    }

    [Fact]
    public void OwnedSkillsCostPointsAndTooDearOnesCannotBeBought()
    {
        Clear(7);
        // Set before the menu opens: 7 clears show only 3 points, so the owned skill's 4 points
        // are already spent.
        TempData.SetKakSkillUnlocked(4);
        Menu();
        CharacterUI character = Find<CharacterUI>();
        character.BtnChar(1);
        character.BtnUpgrade();
        Assert.Equal("3", Points());
        Assert.False(Get<Button>(Nodes()[5], "purchase").interactable);
        Assert.True(Get<GameObject>(Nodes()[5], "bgCost").activeSelf);

        // Buy(5) is refused because the button is greyed out and Buy(0) takes 3 down to 1. Buy(1)
        // leaves the 1 and adds no unlock.
        Buy(5);
        Buy(0);
        Buy(1);
        Assert.Equal("1", Points());
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 0, 0 }, Enumerable.Range(0, 7).Select(i => TempData.GetKakSkillUnlocked(i)));
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 7)]
    [InlineData(2, 8)]
    [InlineData(3, 7)]
    [InlineData(4, 9)]
    [InlineData(6, 10)]
    public void EachHeroShowsAndBuysFromItsOwnTable(int hero, int shown)
    {
        // Two clears give exactly skill 0's price of 2, and each hero shows its own number of
        // nodes, from 7 to 10.
        Clear(2);
        Menu();
        CharacterUI character = Find<CharacterUI>();
        character.BtnChar(hero);
        character.BtnUpgrade();
        Buy(0);
        Assert.Equal("0", Points());
        Assert.Equal(1, Owned(hero, 0));
        Assert.Equal(shown, Nodes().Count(n => n.gameObject.activeSelf));
        Assert.Equal("+30生命值", Get<Text>(Nodes()[0], "nodeDescription").text);
    }
    #endregion

    #region Options
    [Fact]
    public void OptionsApplyLiveAreSavedOnDoneAndReadBack()
    {
        StageSelectUI select = Menu();
        select.BtnOptions();
        OptionsUI options = Find<OptionsUI>();
        Slider[] control = Get<Slider[]>(options, "controlSliders");
        RectTransform[] buttons = Get<RectTransform[]>(options, "controlBtn");
        Toggle dialogue = Get<Toggle>(options, "DialogueBoxToggle");
        Assert.True(dialogue.isOn);

        // The slider value is in tenths, so 3 sets the music source to 0.3.
        Get<Slider>(options, "bgmSlider").value = 3;
        options.BgmVolumeChanged();
        Assert.Equal(0.3f, Source("AudioSourceBGM").volume, 3);
        Get<Slider>(options, "sfxSlider").value = 5;
        // While options are open, changing the SFX volume plays systemSE3 as a sample.
        options.SfxVolumeChanged();
        Assert.Equal(0.5f, Source("AudioSourcePlayer").volume, 3);
        Assert.Equal("systemSE3", Source("AudioSourceSE").clip.name);
        Get<Toggle>(options, "freeJump").isOn = true;
        dialogue.isOn = false;
        // Setting 5 and then 2 ends at 8, which is 2 steps of 4; if each call added to the last
        // position it would be 28.
        control[0].value = 5;
        options.ControlBtnSlider(0);
        control[0].value = 2;
        options.ControlBtnSlider(0);
        // Offsets are measured from the starting layout, 4 per step, mirrored.
        Assert.Equal(8f, buttons[0].localPosition.x, 3);
        Assert.Equal(-8f, buttons[2].localPosition.x, 3);

        options.BtnDone();
        Assert.True(Get<Animator>(options, "canvasAnim").IsTriggerSet("exitOptions"));
        Options saved = ReadAllText.Options();
        Assert.Equal(0.3f, saved.BgmVolume, 3);
        Assert.Equal(0.5f, saved.SfxVolume, 3);
        // FloatImg and LevelTimerOn are never touched, so they are saved as true by default.
        Assert.True(saved.FreeJump && saved.FloatImg && saved.LevelTimerOn);
        Assert.Equal(2, saved.ControlSlider0);
        // The dialogue toggle turned off is stored in TempData as 0.
        Assert.Equal(0, TempData.GetDialogueBox());
        // Closed: no volume sample.
        options.SfxVolumeChanged();
        Assert.Equal("systemSE1", Source("AudioSourceSE").clip.name);

        // A fresh engine rebuilds everything from the saves; the boss source takes the SFX volume
        // of 0.5.
        Engine.Reset();
        select = Menu();
        Assert.Equal(0.3f, Source("AudioSourceBGM").volume, 3);
        Assert.Equal(0.5f, Source("AudioSourceBoss").volume, 3);
        select.BtnOptions();
        options = Find<OptionsUI>();
        Assert.Equal(3f, Get<Slider>(options, "bgmSlider").value, 3);
        Assert.True(Get<Toggle>(options, "freeJump").isOn);
        Assert.False(Get<Toggle>(options, "DialogueBoxToggle").isOn);
        Assert.Equal(8f, Get<RectTransform[]>(options, "controlBtn")[0].localPosition.x, 3);
    }
    #endregion

    #region Loading screen
    [Fact]
    public void LoadingScreenGradesTheStageThenOpensTheLevel()
    {
        Menu();
        // The stage is set after the menu opens and before BtnToLevel, which grades that stage.
        TempData.SetStageID(27);
        Find<CharacterUI>().BtnToLevel();
        LoadingUI loading = LoadingUI.Instance;
        GameObject[] panels = Get<GameObject[]>(loading, "rbGo");
        Assert.True(panels[0].activeSelf);
        Assert.False(panels[1].activeSelf);
        Assert.Equal(new[] { "A", "A", "E", "E", "?", "?" }, Get<Text[]>(loading, "panelText").Select(t => t.text));
        Image[] axes = Get<Image[]>(Get<Radar>(loading, "radar"), "axes");
        // For this stage an A fills 5 sixths of an axis, an E fills 1 sixth and a ? fills the
        // whole axis.
        Assert.Equal(new[] { 5, 5, 1, 1, 6, 6 }, axes.Select(a => (int)Math.Round(a.fillAmount * 6)));
        Assert.Equal("dsChar27", Get<Image>(loading, "dsChar3").sprite.name);
        Assert.Equal("loading", Source("AudioSourceSE").lastOneShot.name);
        Assert.True(Get<Animator>(loading, "animator").IsTriggerSet("exit"));

        // The level loads between 1.9 s and 2.1 s after the loading screen starts.
        Engine.Run(1.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(20, true)]
    [InlineData(22, false)]
    public void GameTypeOneShowsTheSecondPanelAndHigherTypesNeither(int stage, bool secondPanel)
    {
        Menu();
        TempData.SetStageID(stage);
        // Exit is called directly, so the panels reflect the stage set just before: stage 20
        // (GameType 1) shows panel 1, and stage 22 shows neither.
        LoadingUI.Instance.Exit();
        GameObject[] panels = Get<GameObject[]>(LoadingUI.Instance, "rbGo");
        Assert.False(panels[0].activeSelf);
        Assert.Equal(secondPanel, panels[1].activeSelf);
    }
    #endregion

    #region Achievements
    [Fact]
    public void StageClearUnlocksSavesAndShowsThePopUp()
    {
        AchievementManager manager = Manager();
        Animator animator = Get<Animator>(manager, "animator");
        Assert.False(manager.GetUnlock(1));
        // Stage 1 maps to slot 1, so the saved flags become 0, 1, 0, 0.
        manager.StageCleard(1);
        Assert.True(manager.GetUnlock(1));
        Assert.Equal(new[] { 0, 1, 0, 0 }, ReadAllText.Achievements().Unlocks);
        Assert.Equal("解锁角色：花京院典明", Get<Text>(manager, "achievementText").text);
        Assert.True(animator.IsTriggerSet("on"));
        Assert.Equal("achievement", Source("AudioSourceSE").lastOneShot.name);
        // The pop-up closes between 4.9 s and 5.1 s.
        Engine.Run(4.9f);
        Assert.False(animator.IsTriggerSet("off"));
        Engine.Run(0.2f);
        Assert.True(animator.IsTriggerSet("off"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(2, 2)]
    [InlineData(18, 3)]
    [InlineData(3, -1)]
    public void StagesMapToTheirSlots(int stage, int slot)
    {
        // Stage 0 maps to slot 0, stage 2 to slot 2 and stage 18 to slot 3. Stage 3 maps to no
        // slot, so nothing is saved and no sound plays.
        Manager().StageCleard(stage);
        int[] unlocks = ReadAllText.Achievements().Unlocks;
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == slot ? 1 : 0), unlocks);
        Assert.Equal(slot != -1, Source("AudioSourceSE").oneShots.Count == 1);
    }

    [Fact]
    public void AnUnlockedSlotShowsNoSecondPopUp()
    {
        AchievementManager manager = Manager();
        manager.StageCleard(0);
        // The trigger is reset so that a second "on" could be seen; the single sound confirms the
        // repeat clear did nothing.
        Get<Animator>(manager, "animator").ResetTrigger("on");
        manager.StageCleard(0);
        Assert.False(Get<Animator>(manager, "animator").IsTriggerSet("on"));
        Assert.Single(Source("AudioSourceSE").oneShots);
    }

    [Fact]
    public void SlotThreeChainsThePhotoPopUp()
    {
        AchievementManager manager = Manager();
        Animator animator = Get<Animator>(manager, "animator");
        Text text = Get<Text>(manager, "achievementText");
        manager.StageCleard(18);
        Assert.Equal("解锁角色：迪奧", text.text);
        // At 5.1 s the text has switched to the photo and the pop-up stays open; it closes by 10.1
        // s.
        Engine.Run(5.1f);
        Assert.Equal("解锁照片：星辰十字军", text.text);
        Assert.False(animator.IsTriggerSet("off"));
        Engine.Run(5f);
        Assert.True(animator.IsTriggerSet("off"));
    }

    [Fact]
    public void ANewPopUpCancelsThePendingPhoto()
    {
        AchievementManager manager = Manager();
        manager.StageCleard(18);
        Engine.Run(2f);
        // A new pop-up at 2 s replaces slot 3's, and 5.1 s later the text is still slot 0's, so
        // the photo is never shown.
        manager.StageCleard(0);
        Engine.Run(5.1f);
        Assert.Equal("解锁角色：阿布德尔", Get<Text>(manager, "achievementText").text);
    }
    #endregion

    #region OpenURL
    [Fact]
    public void OpenURLOpensTheAddressSetInTheInspector()
    {
        // Sets the inspector field websiteAddress on a new node before waking it.
        OpenURL link = Scenes.Add<OpenURL>(Scenes.Node("Link"), "websiteAddress", "https://example.com/game");
        Scenes.Wake();
        // The address is checked through console output, so Console.Out is swapped for a
        // StringWriter and put back in finally even if the click throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            link.OpenURLOnClick();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("https://example.com/game", output.ToString());
    }
    #endregion
}
