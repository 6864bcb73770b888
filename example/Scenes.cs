using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scene files hold, built from the game's own classes: objects, components,
/// inspector fields, prefabs and references, with blank placeholders for the art and sound. A
/// scene's root objects are built inactive and woken together at its end, as a loaded scene is.
/// </summary>
public static class Scenes
{
    public const int StageCount = 34;
    public const int HeroCount = 9;
    static readonly LayerMask Enemies = LayerMask.GetMask("Player2");

    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Builds the scene that SceneManager.sceneLoaded names (StageSelect or Level).
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "StageSelect":
                StageSelect();
                break;
            case "Level":
                Level();
                break;
        }
    }

    #region Scenes
    /// <summary>
    /// The title: the game data writer, the title controller and the kept-on-load managers.
    /// </summary>
    public static StartScene Title()
    {
        Add<GameDataInit>(Node("GameDataInit"));
        GameObject title = Node("StartScene");
        StartScene start = Add<StartScene>(title, "animator", title.AddComponent<Animator>());
        Persistent();
        Wake();
        return start;
    }

    /// <summary>
    /// The objects kept from scene to scene: SoundManager (four sources and its clip lists) and
    /// AchievementManager (its pop-up). Title builds them; a test of a later scene may call this
    /// alone. Woken by the scene method that follows, or by Wake.
    /// </summary>
    public static void Persistent()
    {
        GameObject sound = Node("SoundManager");
        Add<SoundManager>(sound,
            "AudioSourceBGM", sound.AddComponent<AudioSource>(),
            "AudioSourceSE", sound.AddComponent<AudioSource>(),
            "AudioSourcePlayer", sound.AddComponent<AudioSource>(),
            "AudioSourceBoss", sound.AddComponent<AudioSource>(),
            "systemSE", Clips("systemSE", 4),
            "bossCC", Clips("bossCC", 2),
            "menuBgm", Clips("menuBgm", 2),
            "jojoBgm", Clips("jojoBgm", 32),
            "gameBgm", Clips("gameBgm", 3),
            "victory", Clips("victory", HeroCount),
            "lose", Clips("lose", 2),
            "miniGameSystem", Clips("miniGameSystem", 2));

        GameObject achievement = Node("AchievementManager");
        Add<AchievementManager>(achievement,
            "achievementText", Ui<Text>(achievement, "Text"),
            "animator", achievement.AddComponent<Animator>(),
            "se", Clip("achievement"));
    }

    /// <summary>
    /// Stage select: the stage list, the stage info panel, options, character select, the skill
    /// menu and the loading screen, on one canvas.
    /// </summary>
    public static StageSelectUI StageSelect()
    {
        GameObject canvas = Panel(Node("Canvas"), "");
        Animator canvasAnim = canvas.AddComponent<Animator>();

        OptionsUI options = Options(canvas, canvasAnim);

        GameObject stages = Panel(canvas, "StageSelect");
        StageSelectUI select = Add<StageSelectUI>(stages,
            "canvasAnim", canvasAnim,
            "optionsUI", options,
            "bossAnswer", Clips("bossAnswer", StageCount));

        GameObject info = Panel(canvas, "StageInfo");
        Add<StageInfoUI>(info,
            "canvasAnim", canvasAnim,
            "main", Uis<Text>(info, "Main", 2),
            "btnPhoto", Panel(info, "BtnPhoto"),
            "stageName", Uis<Text>(info, "StageName", StageCount),
            "clearTime", Uis<Text>(info, "ClearTime", StageCount));

        CharacterUI character = Character(canvas, canvasAnim, false, null);
        SkillMenu(canvas, character.GetComponent<Animator>());
        Loading(canvas, canvasAnim);
        Wake();
        return select;
    }

    /// <summary>
    /// The level: input, camera, level flow with the hero prefabs (slot 8 is hero 5 with skin 1)
    /// and the mini-game car, the tilemap sections, timer, hit pause, HUD and the level's menus.
    /// </summary>
    public static LevelManager Level()
    {
        Add<InputManager>(Node("Control"));

        GameObject camera = Node("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 7;
        Add<CameraController>(camera, "targetTransform", camera.transform);

        GameObject canvas = Panel(Node("LevelCanvas"), "");
        LevelManager level = Add<LevelManager>(Node("LevelManager"),
            "playerPrefab", new[] { Jotaro(), Kakyoin(), Polnareff(), Avdol(), Dio(), TanjirouAxe(), Jolyne(), Joestar(), Tanjirou() },
            "miniGamePlayer", new[] { Car(), null },
            "levelCanvas", canvas.AddComponent<Animator>(),
            "animWinUI", Panel(canvas, "WinUI").AddComponent<Animator>(),
            "animLoseUI", Panel(canvas, "LoseUI").AddComponent<Animator>(),
            "controlBtn", Rects(canvas, "ControlBtn", 5));

        GameObject[] tilemaps = new GameObject[StageCount];
        for (int i = 0; i < StageCount; i++)
        {
            tilemaps[i] = Section("Tilemap" + i, i);
        }
        Add<TilemapManager>(Node("TilemapManager"),
            "Tilemaps", tilemaps,
            "miniGame", new[] { Section("MiniGame0", 100), Section("MiniGame1", 101) });

        GameObject timer = Panel(canvas, "Timer");
        Add<GameTimer>(timer,
            "timerUIAnim", timer.AddComponent<Animator>(),
            "countdownAudio", Clip("countdown"),
            "images", Uis<Image>(timer, "Digit", 4),
            "Style", Sprites("digit", 10),
            "countdownUIAnim", Panel(timer, "Countdown").AddComponent<Animator>(),
            "countdownImg", Ui<Image>(timer, "CountdownImg"));

        Add<TimeScale>(Node("TimeScale"));

        GameObject floatImg = Node("FloatImg");
        Add<FloatImg>(floatImg, "objectPooler", Pool(floatImg, FloatNumber()));

        GameObject buff = Panel(canvas, "BuffUI");
        Add<BuffUI>(buff,
            "sprites", Sprites("buff", 3),
            "buff", Off(Panel(buff, "Buff")),
            "icon", Ui<Image>(buff, "Icon"),
            "fill", Ui<Image>(buff, "Fill"));

        GameObject abysm = Node("AbysmManager");
        GameObject iggy = Node("Iggy", abysm);
        iggy.AddComponent<Animator>();
        Add<AbysmManager>(abysm,
            "vehicles", iggy,
            "dieSE", Clips("abysmDie", 4),
            "vehiclesUI", Ui<Image>(abysm, "VehicleUI"),
            "vehiclesUIs", Sprites("vehicle", 2),
            "timesUI", Ui<Image>(abysm, "TimesUI"),
            "Style", Sprites("times", 4),
            "animUI", abysm.AddComponent<Animator>());

        GameObject tint = Panel(canvas, "TheWorldColor");
        Add<TheWorldColorS>(tint, "tint", tint.AddComponent<Image>());
        GameObject confetti = Panel(canvas, "Confetti");
        Add<ConfettiManager>(confetti, "confetti", Off(Node("Particles", confetti)));
        Add<GamePoints>(Node("GamePoints"));
        // The lines bosses start and the tips items show: placeholder texts named after their ids.
        GameObject dialogue = Panel(canvas, "DialogueBox");
        Add<DialogueBox>(dialogue,
            "dialogues", System.Array.ConvertAll(new[] { 203, 204, 205, 220 }, id => new DialogueBox.Dialogue { id = id, text = "dialogue" + id }),
            "box", Off(Panel(dialogue, "Box")),
            "dialogueText", Ui<Text>(dialogue, "Text"));
        GameObject tips = Panel(canvas, "Tips");
        Add<TipsManager>(tips,
            "tipsTexts", new[] { "", "tips1", "tips2", "", "tips4" },
            "tips", Off(Panel(tips, "Tip")),
            "tipsText", Ui<Text>(tips, "Text"));

        GameObject menu = Panel(canvas, "MenuUI");
        Add<MenuUI>(menu);
        CharacterUI character = Character(canvas, canvas.GetComponent<Animator>(), true, menu.AddComponent<Animator>());
        SkillMenu(canvas, character.GetComponent<Animator>());
        Wake();
        return level;
    }
    #endregion

    #region Panels
    public static OptionsUI Options(GameObject canvas, Animator canvasAnim)
    {
        GameObject options = Panel(canvas, "Options");
        GameObject options1 = Panel(options, "Options1");
        return Add<OptionsUI>(options,
            "canvasAnim", canvasAnim,
            "bgmSlider", Ui<Slider>(options, "BgmSlider"),
            "sfxSlider", Ui<Slider>(options, "SfxSlider"),
            "floatImg", Ui<Toggle>(options, "FloatImg"),
            "freeJump", Ui<Toggle>(options, "FreeJump"),
            "freeJumpInfo", Off(Panel(options, "FreeJumpInfo")),
            "levelTimerOn", Ui<Toggle>(options, "LevelTimerOn"),
            "DialogueBoxToggle", Ui<Toggle>(options, "DialogueBox"),
            "animOptions1", options1.AddComponent<Animator>(),
            "control", Off(Panel(options1, "Control")),
            "controlBtn", Rects(options1, "ControlBtn", 4),
            "controlSliders", Uis<Slider>(options1, "ControlSlider", 2));
    }

    /// <summary>
    /// Character select; in a level (level true) it restarts through the menu's MenuUI.
    /// </summary>
    public static CharacterUI Character(GameObject canvas, Animator canvasAnim, bool level, Animator menuUI)
    {
        GameObject character = Panel(canvas, "Character");
        GameObject skin = Panel(character, "SkinUI");
        return Add<CharacterUI>(character,
            "level", level,
            "charAnswer", Clips("charAnswer", HeroCount),
            "animator", character.AddComponent<Animator>(),
            "canvasAnim", canvasAnim,
            "menuUI", menuUI,
            "imgChar", Uis<Image>(character, "ImgChar", 2),
            "imgChars", Sprites("char", HeroCount),
            "imgT0", Ui<Image>(character, "ImgT0"),
            "imgT0s", Sprites("charT0_", HeroCount),
            "imgT1", Ui<Image>(character, "ImgT1"),
            "imgT1s", Sprites("charT1_", HeroCount),
            "lockChar", Uis<Image>(character, "Lock", 4),
            "btnUpgrade", Panel(character, "BtnUpgrade"),
            "tanS", Sprites("tanSkin", 1),
            "skinUI", skin,
            "skinCheckmark", Ui<Image>(skin, "Checkmark"),
            "btnSkinTransform", Rects(skin, "BtnSkin", 2),
            "howToPlayGroup", Ui<CanvasGroup>(character, "HowToPlay"),
            "howToPlay", Ui<Text>(character, "HowToPlayText"));
    }

    public static SkillMenu SkillMenu(GameObject canvas, Animator characterAnim)
    {
        GameObject menu = Panel(canvas, "SkillMenu");
        SkillNode[] nodes = new SkillNode[10];
        for (int i = 0; i < nodes.Length; i++)
        {
            GameObject node = Panel(menu, "SkillNode" + i);
            nodes[i] = Add<SkillNode>(node,
                "nodeIcon", Ui<Image>(node, "Icon"),
                "bgCost", Panel(node, "BgCost"),
                "nodeCost", Ui<Text>(node, "Cost"),
                "nodeDescription", Ui<Text>(node, "Description"),
                "purchase", Ui<Button>(node, "Purchase"),
                "unlock", Panel(node, "Unlock"));
        }
        return Add<SkillMenu>(menu,
            "animCharacterUI", characterAnim,
            "skillPointCount", Ui<Text>(menu, "SkillPoints"),
            "skillNodes", nodes,
            "charJotIcons", Sprites("jotSkill", 10),
            "charKakIcons", Sprites("kakSkill", 10),
            "charPolIcons", Sprites("polSkill", 10),
            "charAvdIcons", Sprites("avdSkill", 10),
            "charDioIcons", Sprites("dioSkill", 10),
            "charJlnIcons", Sprites("jlnSkill", 10));
    }

    public static LoadingUI Loading(GameObject canvas, Animator canvasAnim)
    {
        GameObject loading = Panel(canvas, "Loading");
        GameObject radar = Panel(loading, "Radar");
        return Add<LoadingUI>(loading,
            "canvasAnim", canvasAnim,
            "animator", loading.AddComponent<Animator>(),
            "loadingSE", Clip("loading"),
            "dsChar", Ui<Image>(loading, "DsChar"),
            "dsChar3", Ui<Image>(loading, "DsChar3"),
            "dsChars", Sprites("dsChar", StageCount),
            "rbGo", new[] { radar, Panel(loading, "Panel1") },
            "radar", Add<Radar>(radar, "axes", Uis<Image>(radar, "Axis", 6)),
            "panelText", Uis<Text>(radar, "Grade", 6));
    }
    #endregion

    #region Prefabs
    /// <summary>
    /// Hero 0 with Star Platinum: its body, HUD bars, MP, ground checks, dust gunners, the stand's
    /// hit boxes (off until the attack animation switches them on) and the spell's target finder.
    /// </summary>
    public static GameObject Jotaro()
    {
        GameObject hero = Engine.NewPrefab("Jotaro");
        GameObject stand = Node("StarPlatinum", hero, 0.8f, 0);
        stand.AddComponent<Animator>();
        StandStarP starP = Add<StandStarP>(stand,
            "damagerAttack", Hitbox(stand, "DamagerAttack", 1.2f, 0, new Vector2(2.4f, 2), 5, "Player2"),
            "damagerJumpJump", Hitbox(stand, "DamagerJumpJump", 0.5f, 0.5f, new Vector2(2, 2), 15, "Player2"),
            "damagerSpell", Hitbox(stand, "DamagerSpell", 1.2f, 0, new Vector2(3, 2), 3, "Player2"),
            "jjArt", Gunner(stand, "JumpJumpArt", Effect("StarFinger")));
        GameObject finder = Node("SupportJosFind", hero);
        Hero<Jotaro>(hero, starP,
            "standStarP", starP,
            "supportJosFind", Add<SupportJosFind>(finder, "size", new Vector2(16, 8), "Layers", (LayerMask)LayerMask.GetMask("Player2")),
            "theWorld", Clip("theWorld"));
        return hero;
    }

    /// <summary>
    /// Hero 1 with Hierophant Green: emerald shots from two points, an air jump leaving an emerald
    /// that shoots the enemy it finds, the barrage spell, the air spell's web with its firing
    /// points (the first follows the camera, the others with it) and Joseph's assist (skill 3).
    /// </summary>
    public static GameObject Kakyoin()
    {
        GameObject hero = Engine.NewPrefab("Kakyoin");
        GameObject s = Stand(hero);
        StandHGreen green = Add<StandHGreen>(s,
            "gunnerVelocity", new[] { Gun(s, "Splash", Shot("Splash", 2)), Gun(s, "SplashM", Shot("SplashM", 4)) },
            "AttackTransform", new[] { Point(s, "Attack0", 0.5f, 0.3f), Point(s, "Attack1", 0.5f, -0.3f) });
        GameObject supportJos = Off(Node("SupportJos", hero, -2, 0));
        Transform spellPoint = Point(hero, "SpellPoint0", 0, 0);
        Kakyoin kakyoin = Hero<Kakyoin>(hero, green,
            "charName", 1,
            "standHGreen", green,
            "JJGunner", Gunner(hero, "JJGunner", Emerald()),
            "JJArtistic", Effect("JJArtistic"),
            "JJTransform", new[] { Point(hero, "JJ0", 0, 0), Point(hero, "JJ1", 0, 1), Point(hero, "JJ2", 0, 0) },
            "Web", Effect("KakyoinWeb"),
            "Artistic", Effect("KakyoinSpellArtistic"),
            "spellPoints", new[] { spellPoint, Point(spellPoint.gameObject, "SpellPoint1", -6, 3), Point(spellPoint.gameObject, "SpellPoint2", 6, 3) },
            "supportJosFind", Finder(hero),
            "supportJos", Add<SupportJos>(supportJos, "line", Effect("Line")),
            "comboAudio", Clips("KakyoinCombo", 4));
        Inspector.Set(green, "kakyoin", kakyoin);
        return hero;
    }

    /// <summary>Kakyoin's air-jump summon: it shoots at the enemy it found.</summary>
    static GameObject Emerald()
    {
        KakyoinEmerald emerald = Summon<KakyoinEmerald>("KakyoinEmerald");
        emerald.gunnerVelocity = Gun(emerald.gameObject, "Gun", Shot("EmeraldShot", 3));
        emerald.gunnerVelocity.shootAngleType = GunnerVelocity.ShootAngleType.Target;
        return emerald.gameObject;
    }

    /// <summary>
    /// Hero 2 with Silver Chariot: the thrust, the chariot copy an air jump leaves (skill 5), the
    /// rapier shots of the spell, Avdol's fire for the combo and the victory pose's effect.
    /// </summary>
    public static GameObject Polnareff()
    {
        GameObject hero = Engine.NewPrefab("Polnareff");
        GameObject s = Stand(hero);
        SilverChariotJumpJump copy = Summon<SilverChariotJumpJump>("SilverChariotJumpJump");
        Hitbox(copy.gameObject, "DamagerAttack", 3, -3, new Vector2(6, 6), 8, "Player2");
        StandSilverC silver = Add<StandSilverC>(s,
            "damagerAttack", Hit(s, "DamagerAttack", 6),
            "jumpJumpStand", copy.gameObject,
            "gunnerSpell", Gun(s, "GunnerSpell", Shot("Rapier", 3)));
        Hero<Polnareff>(hero, silver,
            "charName", 2,
            "standSilver", silver,
            "victoryGo", Effect("PolnareffVictory"),
            "gunnerAvd", Gunner(hero, "GunnerAvd", Effect("PolnareffAvdol")),
            "gunnerFire", Gun(hero, "GunnerFire", Shot("PolnareffFire", 4)),
            "audioSpell", Clips("PolnareffSpell", 4),
            "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    /// <summary>
    /// Hero 3 with Magician's Red: short and long strikes, fire candles an air jump leaves, the
    /// cross fire spell, the spirits (skill 6), the free shot (skill 5) and the victory effect.
    /// </summary>
    public static GameObject Avdol()
    {
        GameObject hero = Engine.NewPrefab("Avdol");
        GameObject s = Stand(hero);
        StandMRed red = Add<StandMRed>(s,
            "damagerAttack", new[] { Hit(s, "DamagerAttack", 6).gameObject, Hit(s, "DamagerLong", 6).gameObject },
            "fireCandlePooler", Pool(Node("Candles", s), Candle("FireCandle", 4)),
            "fireCandle1Pooler", Pool(Node("Candles1", s), Candle("FireCandle1", 8)),
            "gunnerSpell", Gun(s, "GunnerSpell", Shot("CrossFire", 10)),
            "gunnerSpirit", Gunner(s, "GunnerSpirit", Spirits()),
            "gunnerSpell1", Gun(s, "GunnerSpell1", Shot("RedBind", 5)),
            "gunnerFireCandleArtistic", Gunner(s, "GunnerCandleArt", Effect("CandleArt")));
        Hero<Avdol>(hero, red,
            "charName", 3,
            "standMRed", red,
            "victoryGo", Effect("AvdolVictory"),
            "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    /// <summary>A fire candle: it flies at the enemy it found, burning what it touches.</summary>
    static GameObject Candle(string name, int damage)
    {
        FireCandle candle = Summon<FireCandle>(name);
        Hitbox(candle.gameObject, "Damager", 0, 0, new Vector2(1, 1), damage, "Player2").gameObject.SetActive(true);
        return candle.gameObject;
    }

    /// <summary>Avdol's skill-6 spirits, following him with one spirit switched on when they come.</summary>
    static GameObject Spirits()
    {
        GameObject spirits = Effect("AvdolSpirits");
        GameObject spirit = Off(Node("Spirit", spirits, 1, 0));
        Add<AvdolSpirits>(spirits, "MaximumHP", 1, "spirit", new[] { spirit });
        return spirits;
    }

    /// <summary>
    /// Hero 4 with The World: three hit boxes, the air jump's slam at his feet (20, or 30 with
    /// skill 8), the time stop, knives (three at a time while time stands still) and the road
    /// roller (skill 6).
    /// </summary>
    public static GameObject Dio()
    {
        GameObject hero = Engine.NewPrefab("Dio");
        GameObject s = Stand(hero);
        StandTheWorld world = Add<StandTheWorld>(s,
            "damager", new[] { Hit(s, "DamagerAttack", 6), Hit(s, "DamagerMoveAttack", 6), Hit(s, "DamagerJumpAttack", 6) });
        GameObject knife = Effect("DioKnife");
        knife.AddComponent<DioKnife>();
        GameObject slam = Blast("DioSlam", 20);
        Add<UpdateDamager>(slam, "dmg", slam.GetComponent<Damager>());
        Hero<Dio>(hero, world,
            "charName", 4,
            "jumpJumpSE", Clip("jumpJumpSE"),
            "slamPooler", Pool(Node("Slam", hero, 0, -1), slam),
            "theWorld", Clip("theWorld"),
            "roadRoller", Clip("roadRoller"),
            "gunnerSlam1Effect", Gunner(hero, "GunnerRoadRoller", Effect("RoadRoller")),
            "gunnerKnife", Gun(hero, "GunnerKnife", Shot("Knife", 3)),
            "gunnerKnifeTheWorld", Gunner(hero, "GunnerKnifeTheWorld", knife),
            "gunnerKnifeTrans", new[] { Point(hero, "Knife0", 1, 0.3f), Point(hero, "Knife1", 1, 0), Point(hero, "Knife2", 1, -0.3f) },
            "gunnerKnife1", Gun(hero, "GunnerKnife1", Shot("Knife1", 3)),
            "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    /// <summary>
    /// Hero 5 with skin 0 (the axe), the move list CharacterUI shows for it: combo slashes and the
    /// ground skill's headbutt that stops the nearest enemy; no air jump.
    /// </summary>
    public static GameObject TanjirouAxe()
    {
        GameObject hero = Engine.NewPrefab("TanjirouAxe");
        Hero<TanjirouAxe>(hero, null,
            "charName", 5,
            "damagers", new[] { Hit(hero, "DamagerAttack", 8) },
            "supportJosFind", Finder(hero));
        return hero;
    }

    /// <summary>
    /// Hero 6 with Stone Free: six hit boxes, lightning on the second air jump (skill 6), the
    /// screen web (skill 9) and a web in line with her (skill 7) on the ground, and from the air the
    /// bind or Jotaro's assist with its voice and sound pairs (skill 8).
    /// </summary>
    public static GameObject Jolyne()
    {
        GameObject hero = Engine.NewPrefab("Jolyne");
        GameObject s = Stand(hero);
        Damager[] hits = new Damager[6];
        for (int i = 0; i < hits.Length; i++)
        {
            hits[i] = Hit(s, "Damager" + i, 6);
        }
        StandStoneFree stoneFree = Add<StandStoneFree>(s, "damagers", hits);
        Hero<Jolyne>(hero, stoneFree,
            "charName", 6,
            "standStoneFree", stoneFree,
            "supportJosFind", Finder(hero),
            "jumpJumpWet", Clip("jumpJumpWet"),
            "gunnerLightning", Gunner(hero, "GunnerLightning", Blast("Lightning", 10)),
            "jotJln", Clips("jotJln", 6),
            "gunnerJot", Gunner(hero, "GunnerJot", Blast("JolyneJotaro", 15)),
            "gunnerWeb", Gunner(hero, "GunnerWeb", Blast("JolyneWeb", 10)),
            "gunnerWeb1", Gunner(hero, "GunnerWeb1", Blast("JolyneWeb1", 5)));
        return hero;
    }

    /// <summary>
    /// Hero 7: the punch, the clacker a moving attack throws, the gun style his skill swaps to
    /// (shots, grenade air jump) and the dash dust.
    /// </summary>
    public static GameObject Joestar()
    {
        GameObject hero = Engine.NewPrefab("Joestar");
        GameObject clacker = Effect("ClackerVolley");
        Damager clackerHit = Add<Damager>(clacker, "size", new Vector2(1, 1), "damage", 4, "Layers", Enemies);
        Add<ClackerVolley>(clacker,
            "gunnerPosition", Gunner(clacker, "GunnerSpark", Effect("ClackerSpark")),
            "damager", clackerHit,
            "dmg", new[] { 4, 2 });
        Hero<Joestar>(hero, null,
            "charName", 7,
            "uiFlag", Node("UiFlag", hero).AddComponent<Animator>(),
            "damagerAttack", Hit(hero, "DamagerAttack", 5),
            "moveAttackBullet", clacker,
            "dryfire", Clip("dryfire"),
            "gunnerVelocity", Gun(hero, "Gun", Shot("Bullet", 2), 1),
            "gunnerGrenade", Gun(hero, "Grenade", Shot("Grenade", 9)),
            "gunnerDash", Gunner(hero, "GunnerDash", Effect("DashDust")));
        return hero;
    }

    /// <summary>
    /// Hero 5 with skin 1 (slot 8), the move list CharacterUI shows for it: the water wheel air
    /// jump, the water surface slash on the ground and the waterfall basin slam from the air.
    /// </summary>
    public static GameObject Tanjirou()
    {
        GameObject hero = Engine.NewPrefab("Tanjirou");
        Hero<Tanjirou>(hero, null,
            "charName", 5,
            "damagers", new[] { Hit(hero, "DamagerAttack", 5) },
            "gunnerJumpJump", Gun(hero, "GunnerJumpJump", Shot("WaterWheel", 4)),
            "gunnerSlam", Gunner(hero, "GunnerSlam", Blast("WaterfallBasin", 6)),
            "gunnerSlam1", Gunner(hero, "GunnerSlam1", Effect("SlamDust")),
            "gunnerSpell", Gunner(hero, "GunnerSpell", Blast("WaterSurfaceSlash", 10)),
            "spellShootPoint", new[] { Point(hero, "Spell0", 2, 0), Point(hero, "Spell1", 3, 0) });
        return hero;
    }

    /// <summary>The mini-game car (GameType 3): a Player1 body that flies (no gravity), 10 HP.</summary>
    public static GameObject Car()
    {
        GameObject car = Engine.NewPrefab("Car");
        car.tag = "Player";
        car.layer = LayerMask.NameToLayer("Player1");
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<Animator>();
        car.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        car.AddComponent<Rigidbody2D>().gravityScale = 0;
        Add<CarControl>(car, "MaximumHP", 10);
        return car;
    }

    /// <summary>
    /// What every hero prefab has: tag Player on layer Player1, a 1x2 body with its pivot at the
    /// centre, HP and MP bars, PlayerMP, two ground checks under the feet, the jump and landing
    /// dust, attack speeds, voices and the ghost trail; then T with its own fields (charName is the
    /// index in PlayerControl.CharName: jot, kak, pol, avd, dio, tan, jln, jos, gac).
    /// </summary>
    public static T Hero<T>(GameObject hero, PlayerStand stand, params object[] fields) where T : PlayerControl
    {
        string n = hero.name;
        hero.tag = "Player";
        hero.layer = LayerMask.NameToLayer("Player1");
        hero.AddComponent<SpriteRenderer>();
        hero.AddComponent<Animator>();
        hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        hero.AddComponent<Rigidbody2D>().gravityScale = 5;
        GameObject hud = Panel(hero, "HUD");
        PlayerMP mp = Add<PlayerMP>(hero, "mpSlider", Bar(hud, "MP"), "MaximumMP", 100, "CurrentMP", 0);
        GameObject ghosts = Node("GhostShadowPool", hero);
        GameObject ghostPrefab = Effect(n + "Ghost");
        T control = Add<T>(hero,
            "MaximumHP", 100,
            "hpSlider", Bar(hud, "HP"),
            "moveSpeed", 5f,
            "audioVictory", Clips(n + "Victory", 1),
            "audioVictoryPerfect", Clips(n + "VictoryPerfect", 1),
            "audioDeath", Clips(n + "Death", 1),
            "audioDamage", Clips(n + "Damage", 1),
            "audioDamageL", Clips(n + "DamageL", 1),
            "audioAttack", Clips(n + "Attack", 1),
            "audioMoveAttack", Clips(n + "MoveAttack", 1),
            "audioJumpAttack", Clips(n + "JumpAttack", 1),
            "audioJumpJump", Clips(n + "JumpJump", 1),
            "audioSpell", Clips(n + "Spell", 1),
            "audioSpellAir", Clips(n + "SpellAir", 1),
            "groundCheck", new[] { Node("GroundCheck0", hero, -0.3f, -1.2f).transform, Node("GroundCheck1", hero, 0.3f, -1.2f).transform },
            "gunnerJump", Gunner(Node("Feet", hero, 0, -1), "JumpDust", Effect("JumpDust")),
            "gunnerGround", Gunner(Node("Feet", hero, 0, -1), "GroundDust", Effect("GroundDust")),
            "playerMP", mp,
            "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f },
            "playerStand", stand,
            "ghostShadow", Add<GhostShadow>(hero, "ObjectPooler", Pool(ghosts, ghostPrefab)));
        for (int i = 0; i < fields.Length; i += 2)
        {
            Inspector.Set(control, (string)fields[i], fields[i + 1]);
        }
        return control;
    }

    /// <summary>
    /// A tilemap section with its root at the origin: ground 60 wide whose top is y = -1, two
    /// camera zones, an enemy at x = 7 and a checkpoint at x = 12.
    /// </summary>
    public static GameObject Section(string name, int tilemapID)
    {
        GameObject section = Engine.NewPrefab(name);
        GameObject ground = Node("Ground", section, 25, -2);
        ground.layer = LayerMask.NameToLayer("Platforms");
        ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 2);
        for (int i = 0; i < 2; i++)
        {
            GameObject zone = Node("CameraTrigger" + i, section, 10 + i * 30, 4);
            BoxCollider2D box = zone.AddComponent<BoxCollider2D>();
            box.size = new Vector2(30, 20);
            box.isTrigger = true;
            Add<CameraTrigger>(zone, "left", 0.2f, "right", 0.2f, "up", 0f, "down", 0f);
        }
        Enemy(section, 7, -0.5f);
        GameObject checkPoint = Node("CheckPoint", section, 12, 0);
        BoxCollider2D area = checkPoint.AddComponent<BoxCollider2D>();
        area.size = new Vector2(1, 2);
        area.isTrigger = true;
        Add<CheckPoint>(checkPoint, "checkPointID", 0, "tilemapID", tilemapID, "anim", checkPoint.AddComponent<Animator>());
        return section;
    }

    /// <summary>
    /// A patrolling enemy (AIPatrolKoukerQ, not a faller) on layer Player2 tagged AI, 1x1, with
    /// a touch hit box against the hero.
    /// </summary>
    public static AIPatrol Enemy(GameObject parent, float x, float y)
    {
        GameObject enemy = Node("KoukerQ", parent, x, y);
        enemy.tag = "AI";
        enemy.layer = LayerMask.NameToLayer("Player2");
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        Rigidbody2D body = enemy.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Kinematic;
        Hitbox(enemy, "DamagerTouch", 0, 0, new Vector2(1, 1), 10, "Player1").gameObject.SetActive(true);
        return Add<AIPatrolKoukerQ>(enemy, "MaximumHP", 30, "moveSpeed", 1f, "PatrolV2", new Vector2(2, 0), "multSpeed", 1f);
    }

    /// <summary>
    /// The floating damage digits FloatImg pools: three digit images and three styles of 11.
    /// </summary>
    public static GameObject FloatNumber()
    {
        GameObject number = Engine.NewPrefab("FloatNumber");
        number.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Add<FloatNumber>(number,
            "nums", Uis<Image>(number, "Num", 3),
            "style0", Sprites("num0_", 11),
            "style1", Sprites("num1_", 11),
            "style2", Sprites("num2_", 11));
        return number;
    }

    /// <summary>
    /// A blank effect prefab (sprite and animator), e.g. dust or a ghost image.
    /// </summary>
    public static GameObject Effect(string name)
    {
        GameObject effect = Engine.NewPrefab(name);
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<Animator>();
        return effect;
    }
    #endregion

    #region Parts
    /// <summary>
    /// A Damager on its own object, inactive: the animation that uses it switches it on.
    /// </summary>
    public static Damager Hitbox(GameObject parent, string name, float x, float y, Vector2 size, int damage, string targetLayer)
    {
        return Add<Damager>(Off(Node(name, parent, x, y)),
            "size", size,
            "damage", damage,
            "Layers", (LayerMask)LayerMask.GetMask(targetLayer));
    }

    /// <summary>
    /// A GunnerPosition that places pooled copies of bullet at its own position.
    /// </summary>
    public static GunnerPosition Gunner(GameObject parent, string name, GameObject bullet)
    {
        GameObject gunner = Node(name, parent);
        return Add<GunnerPosition>(gunner, "objectPooler", Pool(gunner, bullet), "shootPoint", gunner.transform);
    }

    public static SimpleObjectPooler Pool(GameObject go, GameObject prefab)
    {
        return Add<SimpleObjectPooler>(go, "pooledGameObject", prefab, "poolSize", 3);
    }

    static GameObject Stand(GameObject hero)
    {
        GameObject stand = Node("Stand", hero, 0.8f, 0);
        stand.AddComponent<Animator>();
        return stand;
    }

    /// <summary>An inactive hit box reaching 3 units ahead.</summary>
    static Damager Hit(GameObject parent, string name, int damage)
    {
        return Hitbox(parent, name, 1.5f, 0, new Vector2(3, 2), damage, "Player2");
    }

    /// <summary>A bullet prefab flying at 12 units/s for 2 s, hurting each enemy it passes once.</summary>
    static GameObject Shot(string name, int damage)
    {
        GameObject shot = Effect(name);
        shot.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Add<BulletVelocity>(shot, "Speed", 12f, "dur", 2f);
        Add<Damager>(shot, "size", new Vector2(1, 1), "damage", damage, "Layers", Enemies);
        return shot;
    }

    /// <summary>A still prefab hurting what it overlaps (a slam, a blast).</summary>
    static GameObject Blast(string name, int damage)
    {
        GameObject blast = Effect(name);
        Add<Damager>(blast, "size", new Vector2(3, 3), "damage", damage, "Layers", Enemies);
        return blast;
    }

    static GunnerVelocity Gun(GameObject parent, string name, GameObject shot, float x = 0)
    {
        GameObject gun = Node(name, parent, x, 0);
        return Add<GunnerVelocity>(gun, "objectPooler", Pool(gun, shot), "shootPoint", gun.transform);
    }

    static SupportJosFind Finder(GameObject hero)
    {
        return Add<SupportJosFind>(Node("SupportJosFind", hero), "size", new Vector2(16, 8), "Layers", Enemies);
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        return Node(name, parent, x, y).transform;
    }

    /// <summary>A summon scanning a half circle ahead (-90° to 90°, 12 units) for enemies.</summary>
    static T Summon<T>(string name) where T : PlayerSummon
    {
        return Add<T>(Effect(name), "MaximumHP", 1, "moveSpeed", 4f, "TargetLayerMask", Enemies,
            "RaycastList", new RaycastList { InitAngle = -9, RaycastAccurate = 19, Distance = 12 });
    }

    /// <summary>
    /// A UISlider bar of type 0: background, instant and trailing fills, number and animator.
    /// </summary>
    public static UISlider Bar(GameObject parent, string name)
    {
        GameObject bar = Panel(parent, name);
        return Add<UISlider>(bar,
            "bg", Rects(bar, "Bg", 1)[0],
            "fill", Rects(bar, "Fill", 2),
            "hpNum", Ui<Text>(bar, "Num"),
            "animator", bar.AddComponent<Animator>());
    }
    #endregion

    #region Helpers
    /// <summary>
    /// A new object. Without a parent it is a root of the scene being built, inactive until
    /// Wake; with one it is placed under it at the local position.
    /// </summary>
    public static GameObject Node(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Wakes the roots built since the last Wake, in the order they were made: every Awake now,
    /// every Start before the next Update.
    /// </summary>
    public static void Wake()
    {
        foreach (GameObject go in roots.ToArray())
        {
            go.SetActive(true);
        }
        roots.Clear();
    }

    /// <summary>
    /// Adds T and sets its inspector fields from name/value pairs.
    /// </summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Inspector.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A UI object (with a RectTransform) under parent; an empty name makes parent itself one.
    /// </summary>
    public static GameObject Panel(GameObject parent, string name)
    {
        GameObject go = name == "" ? parent : Node(name, parent);
        go.AddComponent<RectTransform>();
        return go;
    }

    public static T Ui<T>(GameObject parent, string name) where T : Component
    {
        return Panel(parent, name).AddComponent<T>();
    }

    public static T[] Uis<T>(GameObject parent, string name, int count) where T : Component
    {
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = Ui<T>(parent, name + i);
        }
        return items;
    }

    public static RectTransform[] Rects(GameObject parent, string name, int count)
    {
        RectTransform[] rects = new RectTransform[count];
        for (int i = 0; i < count; i++)
        {
            rects[i] = (RectTransform)Panel(parent, name + i).transform;
        }
        return rects;
    }

    /// <summary>
    /// A blank clip, named after the list it fills and its index (e.g. jojoBgm0).
    /// </summary>
    public static AudioClip Clip(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }

    public static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = Clip(name + i);
        }
        return clips;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Resources.Load<Sprite>("Sprites/" + name + i);
        }
        return sprites;
    }
    #endregion
}
