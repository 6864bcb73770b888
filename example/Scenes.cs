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
    /// The level: input, camera, level flow with the hero prefabs, the tilemap sections, timer,
    /// hit pause, HUD and the level's menus.
    /// </summary>
    public static LevelManager Level()
    {
        Add<InputManager>(Node("Control"));

        GameObject camera = Node("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 7;
        Add<CameraController>(camera, "targetTransform", camera.transform);

        GameObject canvas = Panel(Node("LevelCanvas"), "");
        GameObject[] heroes = new GameObject[HeroCount];
        heroes[0] = Jotaro();
        LevelManager level = Add<LevelManager>(Node("LevelManager"),
            "playerPrefab", heroes,
            "miniGamePlayer", new GameObject[2],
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
        GameObject dialogue = Panel(canvas, "DialogueBox");
        Add<DialogueBox>(dialogue,
            "dialogues", new DialogueBox.Dialogue[0],
            "box", Off(Panel(dialogue, "Box")),
            "dialogueText", Ui<Text>(dialogue, "Text"));
        GameObject tips = Panel(canvas, "Tips");
        Add<TipsManager>(tips,
            "tipsTexts", new[] { "", "", "", "", "" },
            "tips", Off(Panel(tips, "Tip")),
            "tipsText", Ui<Text>(tips, "Text"));

        GameObject menu = Panel(canvas, "MenuUI");
        Add<MenuUI>(menu);
        Character(canvas, canvas.GetComponent<Animator>(), true, menu.AddComponent<Animator>());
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
    /// What every hero prefab has: tag Player on layer Player1, a 1x2 body with its pivot at the
    /// centre, HP and MP bars, PlayerMP, two ground checks under the feet, the jump and landing
    /// dust, attack speeds, voices and the ghost trail; then T with its own fields.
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
