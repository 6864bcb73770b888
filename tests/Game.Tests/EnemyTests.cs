/*
 * Drives enemy and boss AI inside a level set up by the CombatTest base. Each test places the hero
 * with Level(), adds enemies near it or out of view with inspector fields given as name/value
 * pairs, then advances time with Engine.Step or Engine.Run. It checks positions, facing, animator
 * triggers, HP, dialogue text and the win and lose UI. Animation events and state machine
 * behaviours are invoked by hand through SendMessage and OnStateEnter/OnStateExit, so each test
 * decides when a clip's effects happen. Triggers are reset between checks so that a later
 * assertion sees only a new decision.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Enemies and bosses through the AI base: decisions, actions, animation events, intros,
/// deaths and victories.
/// </summary>
public class EnemyTests : CombatTest
{
    [Fact]
    public void AnEnemyPatrolsBackAndForthFacingItsWay()
    {
        Level();
        // The enemy under test is the level's own KoukerQ patroller, found by type rather than
        // built by the test.
        AIPatrolKoukerQ enemy = UnityEngine.Object.FindObjectOfType<AIPatrolKoukerQ>();

        Engine.Run(1);
        // After one second it is walking right; the ranges leave room for frame timing.
        Assert.InRange(enemy.transform.position.x, 7.5f, 8.9f);
        Assert.True(enemy.isFacingRight);
        Engine.Run(1.5f);
        Assert.InRange(enemy.transform.position.x, 7.1f, 8.9f);
        // After a further 1.5 s it has turned, and the turn shows both in isFacingRight and in a
        // 180° yaw rotation.
        Assert.False(enemy.isFacingRight);
        Assert.Equal(Quaternion.Euler(0, 180, 0), enemy.transform.rotation);
    }

    [Fact]
    public void AnEnemyInViewShootsTheHero()
    {
        GameObject hero = Level();
        // The near turret at x 5 gets one gun that aims at its target; the copy at x 30 is a
        // control that should stay out of view.
        GameObject go = Body("Turret", 5, 0);
        Guns(go, 1, Gun.ShootAngleType.Target);
        Scenes.Add<AITurret>(go, "MaximumHP", 30, "attackSpeed", new[] { 1f });
        AITurret far = Enemy<AITurret>(30, 0, "attackSpeed", new[] { 1f });

        // One frame is enough for the turret in view to decide to shoot; the far one must not.
        Engine.Step();
        Assert.True(go.GetComponent<Animator>().IsTriggerSet("Shoot"));
        Assert.False(go.GetComponent<AITurret>().isFacingRight);
        Assert.False(far.GetComponent<Animator>().IsTriggerSet("Shoot"));
        // Shoot0 is the animation event the shoot clip would send, so the gun fires only when the
        // test says so.
        go.SendMessage("Shoot0");
        Engine.Run(1);
        // A second later the shot has landed, leaving the hero at 90 HP.
        Assert.Equal(90, hero.GetComponent<Unit>().CurrentHP);
    }

    [Fact]
    public void ABossGoesFromItsIntroToTheStageVictory()
    {
        GameObject hero = Level();
        GameObject stave = new GameObject("Stave");
        // The stave starts inactive so the test can see that the boss switches it on only after
        // its intro.
        stave.SetActive(false);
        // sleep makes the boss start in its intro; Scenes.Clips("meng", 2) gives two clips, meng0
        // and meng1, for its actions.
        AIMeng boss = Enemy<AIMeng>(6, 0, "sleep", true, "bossAction", Scenes.Clips("meng", 2), "stave", stave);
        Animator animator = boss.GetComponent<Animator>();
        // The boss audio source is a private SoundManager field, read through the Inspector.
        AudioSource bossSE = (AudioSource)Inspector.Get(Singleton<SoundManager>.Instance, "AudioSourceBoss");

        Engine.Step();
        Assert.True(animator.IsTriggerSet("Intro"));
        Assert.Equal("dialogue220", Line());
        // One frame after waking, the boss has started its intro, opened dialogue220 and played
        // bossCC0 on the boss source.
        Assert.Equal("bossCC0", bossSE.clip.name);
        // The PlaySEBossRandom behaviour gets a single clip, so its random pick can only be
        // mengIntro0.
        Set(ScriptableObject.CreateInstance<PlaySEBossRandom>(), "Sfx", Scenes.Clips("mengIntro", 1)).OnStateEnter(animator, default, 0);
        Assert.Equal("mengIntro0", bossSE.clip.name);
        Engine.Run(1);
        // During the intro the stave stays off.
        Assert.False(stave.activeSelf);

        // The intro exit behaviour is called by hand, and Idle is played, as the Animator would do
        // at the end of the intro clip.
        ScriptableObject.CreateInstance<BossIntroExit>().OnStateExit(animator, default, 0);
        animator.Play("Idle");
        Engine.Step();
        // Once out of the intro, the boss turns the stave on and makes its first move attack in
        // the same frame.
        Assert.True(stave.activeSelf);
        Assert.True(animator.IsTriggerSet("MoveAttack"));

        // A 100-damage hit at the boss's position kills it.
        Hit(6, 0, 100, "Player2");
        Engine.Step();
        Assert.True(animator.IsTriggerSet("Death"));
        // BossDeath is entered by hand; 2.1 s later the hero poses and the win UI is on.
        ScriptableObject.CreateInstance<BossDeath>().OnStateEnter(animator, default, 0);
        Engine.Run(2.1f);
        Assert.True(hero.GetComponent<Animator>().IsTriggerSet("Victory"));
        Assert.True(Singleton<LevelManager>.Instance.animWinUI.IsTriggerSet("on"));
        // The clear time is written to the stored stage results and must fall between 1 and 10
        // seconds.
        Assert.InRange(ReadAllText.StageResults().stageResults[0].ClearTime, 1, 10);
    }

    /// <summary>
    /// A decision that only starts an animation (Meng's move attack) is made once until the clip
    /// is back in Idle, then again; Pukapelly, ending its charge in Idle, charges again.
    /// </summary>
    [Fact]
    public void AnEnemyDecidesAgainOnlyOnceItsAnimationIsBackInIdle()
    {
        Level();
        // The stave is built switched off, as the first boss test builds it.
        GameObject stave = Scenes.Off(Scenes.Node("Stave"));
        Animator meng = Enemy<AIMeng>(6, 0, "bossAction", Scenes.Clips("meng", 2), "stave", stave).GetComponent<Animator>();
        Animator pukapelly = Enemy<AIPukapelly>(4, 2, "attackSpeed", new[] { 0.5f }).GetComponent<Animator>();
        Engine.Step();
        Assert.True(meng.IsTriggerSet("MoveAttack"));
        Assert.True(pukapelly.IsTriggerSet("Move"));
        // Clearing both triggers means a later true can only come from a new decision.
        meng.ResetTrigger("MoveAttack");
        pukapelly.ResetTrigger("Move");

        Engine.Run(3);
        // Meng's animator was never sent back to Idle, so over three seconds it does not decide
        // again, while Pukapelly keeps charging.
        Assert.False(meng.IsTriggerSet("MoveAttack"));
        Assert.True(pukapelly.IsTriggerSet("Move"));
        meng.Play("Idle");
        Engine.Step();
        // Playing Idle is all it takes for Meng to pick its next move in the very next frame.
        Assert.True(meng.IsTriggerSet("MoveAttack"));
    }

    /// <summary>
    /// Bosses take their moves in turn: Avdol moves in attacking, then attacks where it stands;
    /// Tomahawk Man moves in attacking, fires, then jumps.
    /// </summary>
    [Fact]
    public void BossesTakeTheirMovesInTurn()
    {
        Level();
        Animator[] bosses = { Enemy<AIAvdolS>(4, 0).GetComponent<Animator>(),
            Enemy<AITomahawkMan>(4, 0, "bossSE", Scenes.Clips("tomahawk", 1)).GetComponent<Animator>() };
        // Row b holds boss b's trigger for turns 0, 1 and 2.
        string[][] moves = { new[] { "MoveAttack", "Attack", "MoveAttack" }, new[] { "MoveAttack", "Attack", "Jump" } };
        for (int turn = 0; turn < 3; turn++)
        {
            Engine.Step();
            for (int b = 0; b < 2; b++)
            {
                // The failure message names the move that was expected.
                Assert.True(bosses[b].IsTriggerSet(moves[b][turn]), moves[b][turn]);
                bosses[b].ResetTrigger(moves[b][turn]);
                // Clearing the trigger and returning to Idle lets each boss make the next turn's
                // decision.
                bosses[b].Play("Idle");
            }
        }
    }

    [Fact]
    public void ABossInViewPosesWhenTheHeroDiesAndTheLoseScreenFollows()
    {
        Level();
        AINeedleMan boss = Enemy<AINeedleMan>(6, 0, "sleep", true);
        AINeedleMan far = Enemy<AINeedleMan>(30, 0, "sleep", true);
        Engine.Step();
        // The boss at x 30 is out of view, so it stays asleep with no intro.
        Assert.False(far.GetComponent<Animator>().IsTriggerSet("Intro"));

        // A 1000-damage hit on the hero's layer at the origin kills the hero.
        Hit(0, 0, 1000, "Player1");
        Engine.Step();
        // Only the boss in view reacts, with its Victory pose.
        Assert.True(boss.GetComponent<Animator>().IsTriggerSet("Victory"));
        Animator lose = Singleton<LevelManager>.Instance.animLoseUI;
        Engine.Run(1.9f);
        // The lose screen is still off at 1.9 s and is on by 2.1 s.
        Assert.False(lose.IsTriggerSet("on"));
        Engine.Run(0.2f);
        Assert.True(lose.IsTriggerSet("on"));
    }

    [Fact]
    public void APhotoBossChangesPhaseWithItsLinesAndFleesWhenBeaten()
    {
        Level();
        AIKosakuKawajiriPhoto boss = Enemy<AIKosakuKawajiriPhoto>(4, 2, "bossSE", Scenes.Clips("photo", 3));
        // A child hit box on the boss, kept off until each round.
        GameObject hit = Scenes.Off(Scenes.Node("Hit", boss.gameObject));
        // It hits the Player2 layer for 10 damage each time it is switched on.
        Scenes.Add<Damager>(hit, "size", new Vector2(1, 1), "damage", 10, "Layers", (LayerMask)LayerMask.GetMask("Player2"));
        Animator animator = boss.GetComponent<Animator>();

        string[] lines = { "dialogue203", "dialogue204", "dialogue205" };
        for (int i = 0; i < 3; i++)
        {
            hit.SetActive(true);
            // The box stays on for exactly one frame, so each round lands one hit.
            Engine.Step();
            hit.SetActive(false);
            // Each hit moves the boss to its next phase, and each phase opens the next dialogue
            // line.
            Assert.Equal(lines[i], Line());
        }
        Assert.Equal(2, animator.GetFloat("State"));
        // After the third hit the boss is in State 2 and its Death trigger is set.
        Assert.True(animator.IsTriggerSet("Death"));
        Engine.Run(4);
        // Within four seconds the boss has left, deactivating its own GameObject.
        Assert.False(boss.gameObject.activeSelf);
    }

    static string Line()
    {
        // The current dialogue text, read from the DialogueBox's private dialogueText field.
        return ((Text)Inspector.Get(Singleton<DialogueBox>.Instance, "dialogueText")).text;
    }

    /// <summary>
    /// Each enemy, built beside the hero with the fields its code uses, acts within two seconds
    /// (moves or starts an animation) unless only its clip drives it, and its animation events,
    /// sent as the clip would, fire something; nothing throws.
    /// </summary>
    [Theory]
    [InlineData(typeof(AIAvdolS), 4, 0)]
    [InlineData(typeof(AIBat), 2, 3)]
    [InlineData(typeof(AIChipDaleBat), 4, 0)]
    [InlineData(typeof(AIChipDaleCat), 4, 0, "AnimAttack")]
    [InlineData(typeof(AIChipDaleFish), 4, 0)]
    [InlineData(typeof(AICorsair), 4, 2)]
    [InlineData(typeof(AIDachone), 4, 0)]
    [InlineData(typeof(AIElecMan), 6, 0, "AnimAttack")]
    [InlineData(typeof(AIFirebird), 4, 3, "AnimAttack")]
    [InlineData(typeof(AIGyroMan), 4, 0, "AnimAttack", "AnimJump")]
    [InlineData(typeof(AIIceman), 4, 0, "AnimAttack")]
    [InlineData(typeof(AIIcemanCloud), 4, 3, "AnimAttack")]
    [InlineData(typeof(AIKnightMan), 4, 0, "AnimAttack")]
    [InlineData(typeof(AIKosakuKawajiriPhoto), 4, 2)]
    [InlineData(typeof(AILexnol), 4, 0)]
    [InlineData(typeof(AIMengAttackHeart), 4, 2, "AnimFire", "AnimFireCircle")]
    [InlineData(typeof(AINDoulJumpAttack), 4, 0)]
    [InlineData(typeof(AINDoulwater), 4, 0)]
    [InlineData(typeof(AINeedleMan), 4, 0, "AnimJumpAttack")]
    [InlineData(typeof(AIPanStarP), 4, 0, "AnimJumpAttack")]
    [InlineData(typeof(AIPatrolElecn), 4, 0, "AnimShoot0")]
    [InlineData(typeof(AIPatrolElectricGabyoall), 4, 0)]
    [InlineData(typeof(AIPatrolFireTelly), 4, 0, "Shoot0")]
    [InlineData(typeof(AIPatrolLyric), 4, 0)]
    [InlineData(typeof(AIPatrolPostBox), 4, 0, "Shoot0", "Shoot1", "Shoot2")]
    [InlineData(typeof(AIPatrolSasoreenu), 4, 0)]
    [InlineData(typeof(AIPatrolShieldAttacker), 4, 0)]
    [InlineData(typeof(AIPatrolSpider), 4, 0)]
    [InlineData(typeof(AIPatrolWhirligig), 4, 0)]
    [InlineData(typeof(AIPukapelly), 4, 2)]
    [InlineData(typeof(AISniperJoe), 4, 0, "AnimShoot")]
    [InlineData(typeof(AISparkMan), 4, 0, "AnimAttack", "AnimMoveAttack")]
    [InlineData(typeof(AITomahawkMan), 4, 0, "AnimAttack", "AnimMoveAttack")]
    [InlineData(typeof(AITurret), 4, 0, "Shoot0")]
    public void EveryEnemyActsBesideTheHero(Type type, float x, float y, params string[] events)
    {
        Level();
        // A body named after the type at (x, y), with four guns, so that any gun index an enemy's
        // code uses exists.
        GameObject go = Body(type.Name, x, y);
        Guns(go, 4);
        AI ai = (AI)go.AddComponent(type);
        // attackSpeed has three entries, so enemies that index attack speeds up to 2 find a value.
        Set(ai, "MaximumHP", 30, "moveSpeed", 2f, "attackSpeed", new[] { 0.5f, 0.5f, 0.5f });
        // Patrollers get a two-unit horizontal patrol; every other type gets the fields that
        // Fields lists for it.
        Set(ai, typeof(AIPatrol).IsAssignableFrom(type) ? new object[] { "PatrolV2", new Vector2(2, 0) } : Fields(type.Name, go));
        // Wake runs only after every field is set.
        Scenes.Wake();
        Animator animator = go.GetComponent<Animator>();

        bool moved = false;
        // 120 steps are the two seconds the summary speaks of.
        for (int i = 0; i < 120; i++)
        {
            Engine.Step();
            // Moving more than 0.1 units from the start point at any frame counts as moving.
            moved |= Vector2.Distance(go.transform.position, new Vector2(x, y)) > 0.1f;
        }
        bool animated = Array.Exists(animator.parameters, p => animator.IsTriggerSet(p.name));
        // A type that overrides neither AutoDecision nor UpdateAction is left to its clip's
        // events, so it need not act on its own.
        bool eventsOnly = type.GetMethod("AutoDecision").DeclaringType == typeof(AI) && type.GetMethod("UpdateAction").DeclaringType == typeof(AI);
        Assert.True(moved || animated || eventsOnly, type.Name + " did nothing");

        foreach (string e in events)
        {
            // Each event must raise the count that Live() returns, meaning it spawned something.
            int before = Live();
            go.SendMessage(e);
            Assert.True(Live() > before, e + " fired nothing");
        }
        // Returning to Idle and running half a second more lets any decision left pending play
        // out, so a throw there fails the test as well.
        animator.Play("Idle");
        Engine.Run(0.5f);
    }

    /// <summary>The inspector fields each enemy's code dereferences.</summary>
    static object[] Fields(string type, GameObject go)
    {
        // Dispatch on the type name; types without a case need no extra fields.
        switch (type)
        {
            case "AIChipDaleCat":
                // ChipDaleCat needs a bullet, two wind effects, spawn points on its own transform,
                // and 4 move points and 8 move-attack points.
                return new object[] { "attackBullet", PathBullet<BulletChipDaleCat>(), "attackPoint", go.transform,
                    "wind", new[] { Scenes.Effect("Wind0"), Scenes.Effect("Wind1") }, "windPoint", go.transform,
                    "moveP", Points(4), "moveAttackP", Points(8) };
            case "AIChipDaleFish":
                return new object[] { "water", Scenes.Effect("Water") };
            case "AIDachone":
                // Dachone patrols between x -10 and 10.
                return new object[] { "PatrolLeft", -10, "PatrolRight", 10 };
            case "AIFirebird":
                Transform[] edges = Points(5);
                // Firebird takes its edge points as GameObjects, so the transforms are converted.
                return new object[] { "EdgePoint", Array.ConvertAll(edges, t => t.gameObject) };
            case "AIGyroMan":
                return new object[] { "bullet", new[] { PathBullet<BulletGyroMan>(), PathBullet<BulletGyroMan1>() },
                    "shootPoint", go.transform, "gunnerGround", Scenes.Gunner(go, "Ground", Scenes.Effect("Dust")) };
            case "AIIcemanCloud":
                return new object[] { "v2", new Vector2(-2, 0) };
            case "AIKnightMan":
                return new object[] { "bullet", PathBullet<BulletKnightMan>(), "shootPoint", go.transform };
            case "AIKosakuKawajiriPhoto":
                return new object[] { "bossSE", Scenes.Clips("photo", 3) };
            case "AIMengAttackHeart":
                // The heart fires through a velocity gunner whose bullet moves at speed 6.
                return new object[] { "gunnerVelocity", Velocity(go, BulletPrefab<BulletVelocity>(10, "Speed", 6f)) };
            case "AIPanStarP":
                return new object[] { "movePoints", Points(3), "jumpAttackPoints", Points(4) };
            case "AIPatrolSasoreenu":
                return new object[] { "PatrolLeft", 10, "PatrolRight", 10 };
            case "AITomahawkMan":
                return new object[] { "bossSE", Scenes.Clips("tomahawk", 1) };
        }
        return new object[0];
    }

    static GameObject PathBullet<T>() where T : BulletPath
    {
        // A path bullet prefab of type T, built with 10 and a moveSpeed of 6.
        GameObject bullet = BulletPrefab<T>(10, "moveSpeed", 6f);
        if (typeof(T) == typeof(BulletChipDaleCat))
        {
            // Only the ChipDaleCat bullet gets a gun of its own.
            Guns(bullet, 1);
        }
        return bullet;
    }

    /// <summary>Points spread along the floor from x = -4, one unit apart.</summary>
    static Transform[] Points(int count)
    {
        Transform[] points = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            // Point i sits at x = 2i - 4, y 1; with count 4 that gives x -4, -2, 0 and 2.
            points[i] = Scenes.Node("Point" + i, null, i * 2 - 4, 1).transform;
        }
        return points;
    }
}
