using System;
using UnityEngine;

/// <summary>
/// The hero prefabs Scenes doesn't build (slots 1 to 8 of LevelManager.playerPrefab) and the
/// mini-game car, as their scene files would: Scenes.Hero's common parts, then each hero's stand,
/// hit boxes (off until an animation switches them on), gunners, pooled bullets and summons.
/// </summary>
public partial class HeroTests
{
    static readonly LayerMask Enemies = LayerMask.GetMask("Player2");

    static readonly Func<GameObject>[] Prefabs =
    {
        null, BuildKakyoin, BuildPolnareff, BuildAvdol, BuildDio, BuildTanjirou, BuildJolyne, BuildJoestar, BuildTanjirouAxe,
    };

    static GameObject BuildKakyoin()
    {
        GameObject hero = Engine.NewPrefab("Kakyoin");
        GameObject s = Stand(hero);
        StandHGreen green = Scenes.Add<StandHGreen>(s,
            "gunnerVelocity", new[] { Gun(s, "Splash", Shot("Splash", 2)), Gun(s, "SplashM", Shot("SplashM", 4)) },
            "AttackTransform", new[] { Point(s, "Attack0", 0.5f, 0.3f), Point(s, "Attack1", 0.5f, -0.3f) });
        GameObject supportJos = Scenes.Off(Scenes.Node("SupportJos", hero, -2, 0));
        Kakyoin kakyoin = Scenes.Hero<Kakyoin>(hero, green,
            "standHGreen", green,
            "JJGunner", Scenes.Gunner(hero, "JJGunner", Emerald()),
            "JJArtistic", Scenes.Effect("JJArtistic"),
            "JJTransform", new[] { Point(hero, "JJ0", 0, 0), Point(hero, "JJ1", 0, 1), Point(hero, "JJ2", 0, 0) },
            "supportJosFind", Finder(hero),
            "supportJos", Scenes.Add<SupportJos>(supportJos, "line", Scenes.Effect("Line")),
            "comboAudio", Scenes.Clips("KakyoinCombo", 4));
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

    static GameObject BuildPolnareff()
    {
        GameObject hero = Engine.NewPrefab("Polnareff");
        GameObject s = Stand(hero);
        SilverChariotJumpJump copy = Summon<SilverChariotJumpJump>("SilverChariotJumpJump");
        Scenes.Hitbox(copy.gameObject, "DamagerAttack", 3, -3, new Vector2(6, 6), 8, "Player2");
        StandSilverC silver = Scenes.Add<StandSilverC>(s,
            "damagerAttack", Hit(s, "DamagerAttack", 6),
            "jumpJumpStand", copy.gameObject,
            "gunnerSpell", Gun(s, "GunnerSpell", Shot("Rapier", 3)));
        Scenes.Hero<Polnareff>(hero, silver, "standSilver", silver, "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    static GameObject BuildAvdol()
    {
        GameObject hero = Engine.NewPrefab("Avdol");
        GameObject s = Stand(hero);
        StandMRed red = Scenes.Add<StandMRed>(s,
            "damagerAttack", new[] { Hit(s, "DamagerAttack", 6).gameObject, Hit(s, "DamagerLong", 6).gameObject },
            "fireCandlePooler", Scenes.Pool(Scenes.Node("Candles", s), Candle("FireCandle", 4)),
            "fireCandle1Pooler", Scenes.Pool(Scenes.Node("Candles1", s), Candle("FireCandle1", 8)),
            "gunnerSpell", Gun(s, "GunnerSpell", Shot("CrossFire", 10)),
            "gunnerSpirit", Scenes.Gunner(s, "GunnerSpirit", Spirits()),
            "gunnerSpell1", Gun(s, "GunnerSpell1", Shot("RedBind", 5)),
            "gunnerFireCandleArtistic", Scenes.Gunner(s, "GunnerCandleArt", Scenes.Effect("CandleArt")));
        Scenes.Hero<Avdol>(hero, red, "standMRed", red, "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    /// <summary>A fire candle: it flies at the enemy it found, burning what it touches.</summary>
    static GameObject Candle(string name, int damage)
    {
        FireCandle candle = Summon<FireCandle>(name);
        Scenes.Hitbox(candle.gameObject, "Damager", 0, 0, new Vector2(1, 1), damage, "Player2").gameObject.SetActive(true);
        return candle.gameObject;
    }

    /// <summary>Avdol's skill-6 spirits, following him with one spirit switched on when they come.</summary>
    static GameObject Spirits()
    {
        GameObject spirits = Scenes.Effect("AvdolSpirits");
        GameObject spirit = Scenes.Off(Scenes.Node("Spirit", spirits, 1, 0));
        Scenes.Add<AvdolSpirits>(spirits, "MaximumHP", 1, "spirit", new[] { spirit });
        return spirits;
    }

    static GameObject BuildDio()
    {
        GameObject hero = Engine.NewPrefab("Dio");
        GameObject s = Stand(hero);
        StandTheWorld world = Scenes.Add<StandTheWorld>(s,
            "damager", new[] { Hit(s, "DamagerAttack", 6), Hit(s, "DamagerMoveAttack", 6), Hit(s, "DamagerJumpAttack", 6) });
        GameObject knife = Scenes.Effect("DioKnife");
        knife.AddComponent<DioKnife>();
        Scenes.Hero<Dio>(hero, world,
            "theWorld", Scenes.Clip("theWorld"),
            "roadRoller", Scenes.Clip("roadRoller"),
            "gunnerSlam1Effect", Scenes.Gunner(hero, "GunnerRoadRoller", Scenes.Effect("RoadRoller")),
            "gunnerKnife", Gun(hero, "GunnerKnife", Shot("Knife", 3)),
            "gunnerKnifeTheWorld", Scenes.Gunner(hero, "GunnerKnifeTheWorld", knife),
            "gunnerKnifeTrans", new[] { Point(hero, "Knife0", 1, 0.3f), Point(hero, "Knife1", 1, 0), Point(hero, "Knife2", 1, -0.3f) },
            "gunnerKnife1", Gun(hero, "GunnerKnife1", Shot("Knife1", 3)),
            "attackSpeed", new[] { 0.4f, 0.4f, 0.4f, 0.3f, 0.5f });
        return hero;
    }

    static GameObject BuildTanjirou()
    {
        GameObject hero = Engine.NewPrefab("Tanjirou");
        Scenes.Hero<Tanjirou>(hero, null,
            "damagers", new[] { Hit(hero, "DamagerAttack", 5) },
            "gunnerJumpJump", Gun(hero, "GunnerJumpJump", Shot("WaterSlash", 4)),
            "gunnerSlam", Scenes.Gunner(hero, "GunnerSlam", Blast("Slam", 6)),
            "gunnerSlam1", Scenes.Gunner(hero, "GunnerSlam1", Scenes.Effect("SlamDust")),
            "gunnerSpell", Scenes.Gunner(hero, "GunnerSpell", Blast("WaterWheel", 10)),
            "spellShootPoint", new[] { Point(hero, "Spell0", 2, 0), Point(hero, "Spell1", 3, 0) });
        return hero;
    }

    static GameObject BuildJolyne()
    {
        GameObject hero = Engine.NewPrefab("Jolyne");
        GameObject s = Stand(hero);
        Damager[] hits = new Damager[6];
        for (int i = 0; i < hits.Length; i++)
        {
            hits[i] = Hit(s, "Damager" + i, 6);
        }
        StandStoneFree stoneFree = Scenes.Add<StandStoneFree>(s, "damagers", hits);
        Scenes.Hero<Jolyne>(hero, stoneFree,
            "standStoneFree", stoneFree,
            "supportJosFind", Finder(hero),
            "jumpJumpWet", Scenes.Clip("jumpJumpWet"),
            "gunnerLightning", Scenes.Gunner(hero, "GunnerLightning", Blast("Lightning", 10)));
        return hero;
    }

    static GameObject BuildJoestar()
    {
        GameObject hero = Engine.NewPrefab("Joestar");
        GameObject clacker = Scenes.Effect("ClackerVolley");
        Damager clackerHit = Scenes.Add<Damager>(clacker, "size", new Vector2(1, 1), "damage", 4, "Layers", Enemies);
        Scenes.Add<ClackerVolley>(clacker, "damager", clackerHit, "dmg", new[] { 4, 2 });
        Scenes.Hero<Joestar>(hero, null,
            "uiFlag", Scenes.Node("UiFlag", hero).AddComponent<Animator>(),
            "damagerAttack", Hit(hero, "DamagerAttack", 5),
            "moveAttackBullet", clacker,
            "dryfire", Scenes.Clip("dryfire"),
            "gunnerVelocity", Gun(hero, "Gun", Shot("Bullet", 2), 1),
            "gunnerGrenade", Gun(hero, "Grenade", Shot("Grenade", 9)),
            "gunnerDash", Scenes.Gunner(hero, "GunnerDash", Scenes.Effect("DashDust")));
        return hero;
    }

    static GameObject BuildTanjirouAxe()
    {
        GameObject hero = Engine.NewPrefab("TanjirouAxe");
        Scenes.Hero<TanjirouAxe>(hero, null, "damagers", new[] { Hit(hero, "DamagerAttack", 8) }, "supportJosFind", Finder(hero));
        return hero;
    }

    /// <summary>The mini-game car: a Player1 body that flies (no gravity), 10 HP.</summary>
    static GameObject BuildCar()
    {
        GameObject car = Engine.NewPrefab("Car");
        car.tag = "Player";
        car.layer = LayerMask.NameToLayer("Player1");
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<Animator>();
        car.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        car.AddComponent<Rigidbody2D>().gravityScale = 0;
        Scenes.Add<CarControl>(car, "MaximumHP", 10);
        return car;
    }

    #region Parts
    static GameObject Stand(GameObject hero)
    {
        GameObject stand = Scenes.Node("Stand", hero, 0.8f, 0);
        stand.AddComponent<Animator>();
        return stand;
    }

    /// <summary>An inactive hit box reaching 3 units ahead.</summary>
    static Damager Hit(GameObject parent, string name, int damage)
    {
        return Scenes.Hitbox(parent, name, 1.5f, 0, new Vector2(3, 2), damage, "Player2");
    }

    /// <summary>A bullet prefab flying at 12 units/s for 2 s, hurting each enemy it passes once.</summary>
    static GameObject Shot(string name, int damage)
    {
        GameObject shot = Scenes.Effect(name);
        shot.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Scenes.Add<BulletVelocity>(shot, "Speed", 12f, "dur", 2f);
        Scenes.Add<Damager>(shot, "size", new Vector2(1, 1), "damage", damage, "Layers", Enemies);
        return shot;
    }

    /// <summary>A still prefab hurting what it overlaps (a slam, a blast).</summary>
    static GameObject Blast(string name, int damage)
    {
        GameObject blast = Scenes.Effect(name);
        Scenes.Add<Damager>(blast, "size", new Vector2(3, 3), "damage", damage, "Layers", Enemies);
        return blast;
    }

    static GunnerVelocity Gun(GameObject parent, string name, GameObject shot, float x = 0)
    {
        GameObject gun = Scenes.Node(name, parent, x, 0);
        return Scenes.Add<GunnerVelocity>(gun, "objectPooler", Scenes.Pool(gun, shot), "shootPoint", gun.transform);
    }

    static SupportJosFind Finder(GameObject hero)
    {
        return Scenes.Add<SupportJosFind>(Scenes.Node("SupportJosFind", hero), "size", new Vector2(16, 8), "Layers", Enemies);
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        return Scenes.Node(name, parent, x, y).transform;
    }

    /// <summary>A summon scanning a half circle ahead (-90° to 90°, 12 units) for enemies.</summary>
    static T Summon<T>(string name) where T : PlayerSummon
    {
        return Scenes.Add<T>(Scenes.Effect(name), "MaximumHP", 1, "moveSpeed", 4f, "TargetLayerMask", Enemies,
            "RaycastList", new RaycastList { InitAngle = -9, RaycastAccurate = 19, Distance = 12 });
    }
    #endregion
}
