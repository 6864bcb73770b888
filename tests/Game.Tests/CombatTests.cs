/*
 * Exercises the game's combat in scenes built in code: each test builds a level or bare nodes
 * through the Scenes helpers, sets private fields by name, wakes the scene, drives time with
 * Engine.Step and Engine.Run and simulated Input, then asserts on HP, MP, animator triggers,
 * positions, saved data and HUD widgets. CombatTest sends Console.Error to a buffer for the life
 * of each test and, on disposal, fails the test if anything was written. Its builders always add
 * components, apply the caller's fields and only then call Scenes.Wake, so Awake and Start see the
 * final values. Private state such as CurrentMP, a pool list or the digit images is read back
 * through Inspector.Get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Base of the combat and enemy tests: the engine logs an exception thrown in a message to stderr
/// and carries on, so stderr is caught and every test also fails when something was logged. The
/// builders make fighters, hit boxes, guns and bullets as a scene file would.
/// </summary>
public abstract class CombatTest : GameTest, IDisposable
{
    /// <summary>
    /// Collects everything the engine writes to stderr during one test; its text must be empty at
    /// disposal.
    /// </summary>
    readonly StringWriter errors = new StringWriter();
    /// <summary>
    /// Captured when the fixture is constructed, so Dispose can put the real writer back whatever
    /// the test did.
    /// </summary>
    readonly TextWriter stderr = Console.Error;

    protected CombatTest()
    {
        // Redirecting in the constructor, before the test body runs, means errors logged while
        // Level() or any builder runs are caught too.
        Console.SetError(errors);
    }

    /// <summary>
    /// An explicit interface member cannot be reached by its simple name, so the Dispose() call
    /// below is a different member and does not recurse.
    /// </summary>
    void IDisposable.Dispose()
    {
        // stderr is restored before the assertion, so a failing check does not leave the writer
        // redirected for the next test.
        Console.SetError(stderr);
        Dispose();
        // Checked after teardown, so anything logged while tearing down also fails the test; the
        // captured text becomes the failure message.
        Assert.True(errors.ToString() == "", errors.ToString());
    }

    /// <summary>A 1x1 body (sprite, animator, box, kinematic body) as a root of the scene being built.</summary>
    protected static GameObject Body(string name, float x, float y, string tag = "AI", string layer = "Player2")
    {
        GameObject go = Scenes.Node(name, null, x, y);
        go.tag = tag;
        // The layer decides which hit boxes reach the body: Hit builds its mask with
        // GetMask(layer). The default "Player2" is the layer the tests aim at when they hit
        // enemies.
        go.layer = LayerMask.NameToLayer(layer);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        // Kinematic bodies ignore gravity, so a body stays where it was placed unless code moves
        // it.
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        return go;
    }

    /// <summary>An enemy T of 30 HP and speed 2 with its fields, woken.</summary>
    protected static T Enemy<T>(float x, float y, params object[] fields) where T : Unit
    {
        // The defaults are applied first and the caller's fields after them, so a field such as
        // "MaximumHP", 1000 in the digit test overrides the 30.
        T unit = Scenes.Add<T>(Body(typeof(T).Name, x, y), "MaximumHP", 30, "moveSpeed", 2f);
        Set(unit, fields);
        // Waking after Set means the unit starts with its final field values.
        Scenes.Wake();
        return unit;
    }

    /// <summary>A live 1x1 hit box at (x, y) against layer, with its fields.</summary>
    internal static Damager Hit(float x, float y, int damage, string layer, params object[] fields)
    {
        // GetMask returns an int, so it is cast to LayerMask to match the Layers field.
        Damager hit = Scenes.Add<Damager>(Scenes.Node("Hit", null, x, y),
            "size", new Vector2(1, 1), "damage", damage, "Layers", (LayerMask)LayerMask.GetMask(layer));
        Set(hit, fields);
        Scenes.Wake();
        return hit;
    }

    /// <summary>
    /// Applies name/value pairs to a component by name; the array must have an even length, since
    /// fields[i + 1] is read for every name. For example, Set(hit, "dur", 0.5f) performs one
    /// Inspector.Set(hit, "dur", 0.5f).
    /// </summary>
    protected static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            Inspector.Set(target, (string)fields[i], fields[i + 1]);
        }
        return target;
    }

    /// <summary>A bullet prefab tagged Bullet: kinematic body, T, and a 0.5 hit box against the hero.</summary>
    protected static GameObject BulletPrefab<T>(int damage = 10, params object[] fields) where T : Bullet
    {
        // The prefab is named after the bullet type, so instances show up as names like
        // BulletM(Clone).
        GameObject bullet = Engine.NewPrefab(typeof(T).Name);
        bullet.tag = "Bullet";
        bullet.layer = LayerMask.NameToLayer("Bullet");
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Animator>();
        bullet.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // The bullet component gets the caller's fields, while the Damager added after it always
        // uses the 0.5 box and the given damage.
        Set(bullet.AddComponent<T>(), fields);
        // The mask is Player1, the hero's layer, so these bullets only hurt the hero unless a test
        // changes the layer.
        Scenes.Add<Damager>(bullet, "size", new Vector2(0.5f, 0.5f), "damage", damage, "Layers", (LayerMask)LayerMask.GetMask("Player1"));
        return bullet;
    }

    /// <summary>A Shoot with count guns firing BulletM at speed 8 from go, one bullet each.</summary>
    protected static Shoot Guns(GameObject go, int count, Gun.ShootAngleType type = Gun.ShootAngleType.ShootAngle)
    {
        Gun[] guns = new Gun[count];
        for (int i = 0; i < count; i++)
        {
            // Each gun gets its own prefab through its own BulletPrefab call; the speed of 8 is
            // why a shot at 90 degrees flies at (0, 8) in the spread test.
            guns[i] = new Gun
            {
                Bullet = BulletPrefab<BulletM>().GetComponent<Rigidbody2D>(),
                ShootPoint = go.transform,
                shootAngleType = type,
                Speed = 8,
                NumberOfBullet = 1
            };
        }
        return Scenes.Add<Shoot>(go, "guns", guns);
    }

    /// <summary>A GunnerVelocity on go that fires pooled copies of bullet.</summary>
    protected static GunnerVelocity Velocity(GameObject go, GameObject bullet)
    {
        // The gunner is a child node, so it moves with go, and its pool is built from that node
        // and the bullet prefab.
        GameObject gunner = Scenes.Node("Gunner", go);
        return Scenes.Add<GunnerVelocity>(gunner, "objectPooler", Scenes.Pool(gunner, bullet), "shootPoint", gunner.transform);
    }

    protected static int Live()
    {
        // Counts every Transform in the scene, one per GameObject; FindObjectsOfType finds only
        // active objects, so deactivated ones are left out.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Length;
    }
}

/// <summary>
/// Damage, projectiles and spawners, items, time stop and the HUD.
/// </summary>
public class CombatTests : CombatTest
{
    #region Damage
    /// <summary>
    /// The stand's attack, started with the B button, hits an enemy for 5 once however long its box
    /// stays live, gives 10 MP per enemy hit and halves the time scale for a short pause.
    /// </summary>
    [Fact]
    public void TheStandsHitHurtsEachEnemyOnceGivesMpAndPausesTime()
    {
        GameObject hero = Level();
        PlayerMP mp = hero.GetComponent<PlayerMP>();
        // With regeneration off, MP changes only through the hit's mpToGive, so the exact +10 and
        // +20 checks hold.
        mp.SetMpRegen(0);
        int mp0 = (int)Inspector.Get(mp, "CurrentMP");
        Unit enemy = Enemy<AISharakuHosuke>(2.5f, 0);
        // The stand's own hit box is read from its private field, and the MP and hit-pause
        // components are added to it and linked in.
        Damager hit = (Damager)Inspector.Get(hero.GetComponent<PlayerControl>().playerStand, "damagerAttack");
        Set(hit, "damagerMpToGive", Scenes.Add<DamagerMpToGive>(hit.gameObject, "playerMP", mp, "mpToGive", 10),
            "damagerHitPause", Scenes.Add<DamagerHitPause>(hit.gameObject));

        Input.Press("B");
        Engine.Step();
        Input.Release("B");
        Assert.True(hit.transform.parent.GetComponent<Animator>().IsTriggerSet("Attack"));
        // The box is switched on directly instead of waiting for the attack animation to do it.
        hit.gameObject.SetActive(true);
        Engine.Step();
        // 30 HP less one hit of 5 leaves 25.
        Assert.Equal(25, enemy.CurrentHP);
        Assert.Equal(mp0 + 10, (int)Inspector.Get(mp, "CurrentMP"));
        Assert.Equal(0.5f, Time.timeScale);
        // After 0.3 s the box is still live over the same enemy, yet HP and MP stay put, which
        // shows the box remembers whom it has hit; the pause has ended by then.
        Engine.Run(0.3f);
        Assert.Equal(25, enemy.CurrentHP);
        Assert.Equal(mp0 + 10, (int)Inspector.Get(mp, "CurrentMP"));
        Assert.Equal(1f, Time.timeScale);

        // A second enemy entering the still-live box is hit once, while the first is still left
        // alone, and the MP gift and the pause both happen again.
        Unit behind = Enemy<AISharakuHosuke>(2.5f, 0);
        Engine.Step();
        Assert.Equal(25, behind.CurrentHP);
        Assert.Equal(25, enemy.CurrentHP);
        Assert.Equal(mp0 + 20, (int)Inspector.Get(mp, "CurrentMP"));
        Assert.Equal(0.5f, Time.timeScale);
    }

    /// <summary>
    /// A facing shield blocks only hits from the side the unit faces (right here); an all-round
    /// shield blocks any side, with the shield sound; ignoreShield hits go through both.
    /// </summary>
    [Theory]
    [InlineData(false, true, 0.4f, false, 30)]
    [InlineData(false, true, -0.4f, false, 25)]
    [InlineData(true, false, -0.4f, false, 30)]
    [InlineData(true, true, 0.4f, true, 25)]
    public void ShieldsBlockHitsFromTheirSide(bool shield, bool facingShield, float side, bool ignoreShield, int hp)
    {
        Level();
        Unit enemy = Enemy<AISharakuHosuke>(4, 0, "shield", shield, "facingShield", facingShield);
        // The enemy stands at x 4 facing right; an offset of +0.4 puts the hit box on its right
        // and -0.4 on its left, and the 1x1 boxes still overlap either way. For example, the
        // second row (facing shield, hit from the left) is not blocked, so 30 - 5 = 25.
        Hit(4 + side, 0, 5, "Player2", "ignoreShield", ignoreShield);
        Engine.Step();
        Assert.Equal(hp, enemy.CurrentHP);
        AudioSource se = (AudioSource)Inspector.Get(Singleton<SoundManager>.Instance, "AudioSourceSE");
        // The last sound played tells which path ran: "shield" when nothing got through,
        // "damageEnemy" otherwise.
        Assert.Equal(hp == 30 ? "shield" : "damageEnemy", se.lastOneShot.name);
    }

    /// <summary>
    /// Parts take no damage; their body takes the damage less the lowest armour among the parts
    /// hit, once, and never less than nothing.
    /// </summary>
    [Theory]
    [InlineData(new[] { 4, 2 }, 27)]
    [InlineData(new[] { 7 }, 30)]
    public void PartsPassTheDamageLessTheirArmourToTheirBody(int[] armours, int hp)
    {
        Level();
        // The body stands at y 3, clear of the hit box at y 0, so it can only lose HP through its
        // parts.
        Unit body = Enemy<AISharakuHosuke>(4, 3);
        foreach (int armour in armours)
        {
            Scenes.Add<AIPart>(Body("Part", 4, 0, "Part"), "MaximumHP", 1, "armor", armour, "body", body);
        }
        // Waked again because the parts were added after Enemy had already woken the scene.
        Scenes.Wake();
        Hit(4, 0, 5, "Player2");
        Engine.Run(0.2f);
        // First row: the parts have armour 4 and 2, the lowest is 2, so 5 - 2 = 3 reaches the body
        // once, 30 - 3 = 27. Second row: armour 7 exceeds the damage of 5, and HP stays at 30
        // rather than rising.
        Assert.Equal(hp, body.CurrentHP);
        Assert.All(UnityEngine.Object.FindObjectsOfType<AIPart>(), p => Assert.Equal(1, p.CurrentHP));
    }

    /// <summary>
    /// After a hit the hero shrugs off further hits for somewhere between 1.2 s and 1.3 s.
    /// </summary>
    [Fact]
    public void TheHeroCannotBeHurtAgainForAMomentAfterAHit()
    {
        Unit hero = Level().GetComponent<Unit>();
        // autoClearList lets the box hit the same target again, so the hero's own invulnerability
        // is all that stops a second hit; the hero starts at 100 HP.
        Hit(0, 0, 10, "Player1", "autoClearList", true, "dur", -1f);
        Engine.Step();
        Assert.Equal(90, hero.CurrentHP);
        Engine.Run(1.2f);
        Assert.Equal(90, hero.CurrentHP);
        Engine.Run(0.1f);
        // At 1.3 s the box lands again: 90 - 10 = 80.
        Assert.Equal(80, hero.CurrentHP);
    }

    [Fact]
    public void AHitStunsTheHeroAndKnocksItBack()
    {
        GameObject hero = Level();
        Hit(0, 0, 5, "Player1", "dur", 0.5f, "knockback", new Vector2(-4, 6), "anim", PlayerControl.AnimDmg.damage1);
        // Holding right shows that the stun overrides control: the knockback velocity is kept on
        // the first step.
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        Engine.Step();
        Assert.Equal(new Vector2(-4, 6), hero.GetComponent<Rigidbody2D>().velocity);
        Assert.True(hero.GetComponent<Animator>().IsTriggerSet("Damage1"));
        Engine.Run(0.3f);
        // The knockback's -4 carries the hero past x -0.5 within 0.3 s despite the held input.
        Assert.True(hero.transform.position.x < -0.5f);
        Engine.Run(0.4f);
        // By 0.7 s the 0.5 s stun has ended and the held input drives the hero again at its move
        // speed of 5.
        Assert.Equal(5, hero.GetComponent<Rigidbody2D>().velocity.x);
    }

    /// <summary>
    /// A second freeze, landing through the hero's invulnerability, lasts its own time.
    /// </summary>
    [Fact]
    public void ASecondFreezeHoldsTheHeroForItsWholeTime()
    {
        Animator animator = Level().GetComponent<Animator>();
        Hit(0, 0, 5, "Player1", "dur", 0.5f, "animatorSpeed0", true);
        Engine.Run(0.3f);
        // The second hit needs ignoreInvulnerable because it lands 0.3 s after the first, while
        // the hero still cannot be hurt.
        Hit(0, 0, 5, "Player1", "dur", 0.5f, "animatorSpeed0", true, "ignoreInvulnerable", true);
        Engine.Run(0.3f);
        // At 0.6 s the first freeze would already be over at 0.5 s, yet the animator is still
        // stopped because the second freeze runs until 0.8 s.
        Assert.Equal(0f, animator.speed);
        Engine.Run(0.3f);
        Assert.Equal(1f, animator.speed);
    }

    /// <summary>
    /// A hit also tints and slows the hero for a while, marks the catch, sticks a buff on it and
    /// sparks where it was hit; a shot that dies on contact stops, plays its death and leaves remains.
    /// </summary>
    [Fact]
    public void AHitsEffectsLandOnTheHeroAndTheShotDies()
    {
        GameObject hero = Level();
        // The shot sits on the hero at the origin, on the Bullet layer and moving left, so the
        // step both hits the hero and lets the shot stop.
        GameObject shot = Body("Shot", 0, 0, "Bullet", "Bullet");
        shot.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 0);
        GunnerPosition spark = Scenes.Gunner(shot, "Spark", Scenes.Effect("Spark"));
        DamagerCatch caught = shot.AddComponent<DamagerCatch>();
        Scenes.Add<Damager>(shot, "size", new Vector2(1, 1), "damage", 5, "Layers", (LayerMask)LayerMask.GetMask("Player1"),
            "thenAnimDeath", true, "spriteColor", 2, "spriteColorDur", 1f, "moveSpeedMult", 0.5f, "moveSpeedDur", 1f,
            "damagerCatch", caught,
            "damagerBuff", Scenes.Add<DamagerBuff>(shot, "buffGo", Scenes.Effect("Burn")),
            "damagerHitEffect", Scenes.Add<DamagerHitEffect>(spark.gameObject, "gunnerDamagerHitEffect", spark),
            "damagerDeathInstantiate", Scenes.Add<DamagerDeathInstantiate>(shot, "instGo", Scenes.Gunner(shot, "Remains", Scenes.Effect("Remains"))));
        Scenes.Wake();
        Engine.Step();
        // 100 - 5 = 95.
        Assert.Equal(95, hero.GetComponent<Unit>().CurrentHP);
        // spriteColor 2 shows on the hero as the colour (255, 160, 0).
        Assert.Equal((Color)new Color32(255, 160, 0, 255), hero.GetComponent<SpriteRenderer>().color);
        // moveSpeedMult 0.5 halves the hero's speed of 5 to 2.5 for moveSpeedDur.
        Assert.Equal(2.5f, (float)Inspector.Get(hero.GetComponent<Unit>(), "moveSpeed"));
        Assert.True(caught.GetCatch());
        // The buff effect is parented to the hero, while the spark is placed at the hero's
        // position and the remains at the shot's.
        Assert.Same(hero.transform, GameObject.Find("Burn(Clone)").transform.parent);
        Assert.Equal(hero.transform.position, GameObject.Find("Spark(Clone)").transform.position);
        Assert.True(shot.GetComponent<Animator>().IsTriggerSet("Death"));
        Assert.Equal(Vector2.zero, shot.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(shot.transform.position, GameObject.Find("Remains(Clone)").transform.position);

        // After 1.1 s both 1 s effects have run out: white sprite and speed back to 5.
        Engine.Run(1.1f);
        Assert.Equal((Color)new Color32(255, 255, 255, 255), hero.GetComponent<SpriteRenderer>().color);
        Assert.Equal(5f, (float)Inspector.Get(hero.GetComponent<Unit>(), "moveSpeed"));
    }

    /// <summary>
    /// HP stops at 0, a dead enemy plays Death once, drops its reward at its own position and
    /// ignores later hits.
    /// </summary>
    [Fact]
    public void AnEnemyDiesAtZeroHpDropsItsRewardAndTakesNoMoreHits()
    {
        Level();
        AI enemy = Enemy<AISharakuHosuke>(4, 0);
        Scenes.Add<KillRewards>(enemy.gameObject, "itemArray", new[] { Engine.NewPrefab("Potion") });
        Hit(4, 0, 50, "Player2");
        Engine.Step();
        // 50 damage against 30 HP leaves 0, not -20.
        Assert.Equal(0, enemy.CurrentHP);
        Assert.True(enemy.GetComponent<Animator>().IsTriggerSet("Death"));
        Assert.Equal(new Vector3(4, 0, 0), GameObject.Find("Potion(Clone)").transform.position);

        // The trigger is cleared by hand, so the next check tells whether a second hit would set
        // it again.
        enemy.GetComponent<Animator>().ResetTrigger("Death");
        Hit(4, 0, 50, "Player2");
        Engine.Step();
        Assert.False(enemy.GetComponent<Animator>().IsTriggerSet("Death"));
        // Still only the first potion, so no second reward was dropped.
        Assert.Equal(1, Count("Potion(Clone)"));
    }

    /// <summary>
    /// Regeneration gives hpRegen once per whole second, is capped at the maximum and stops at 0
    /// HP.
    /// </summary>
    [Fact]
    public void UnitsRegenerateEachSecondUpToTheirMaximumButNotOnceDead()
    {
        Level();
        Unit enemy = Enemy<AISharakuHosuke>(4, 0, "hpRegen", 2);
        Hit(4, 0, 10, "Player2");
        Engine.Step();
        Assert.Equal(20, enemy.CurrentHP);
        Engine.Run(1.5f);
        // One tick in 1.5 s: 20 + 2 = 22.
        Assert.Equal(22, enemy.CurrentHP);
        Engine.Run(5);
        // Five more ticks would give 32, but HP is capped at 30.
        Assert.Equal(30, enemy.CurrentHP);
        Hit(4, 0, 100, "Player2");
        // Two seconds at 0 HP bring no regeneration.
        Engine.Run(2);
        Assert.Equal(0, enemy.CurrentHP);
    }

    /// <summary>
    /// A spell costs all 100 MP: with too little the MP bar blinks and no Spell trigger is set; MP
    /// is capped at its maximum.
    /// </summary>
    [Fact]
    public void TheHerosSpellNeedsTheMpItCostsAndMpRegenerates()
    {
        GameObject hero = Level();
        PlayerMP mp = hero.GetComponent<PlayerMP>();
        Engine.Run(1);
        // The hero's MP after one second of regeneration from its starting value.
        Assert.Equal(8, (int)Inspector.Get(mp, "CurrentMP"));
        Input.Press("C");
        Engine.Step();
        Assert.True(((UISlider)Inspector.Get(mp, "mpSlider")).animator.IsTriggerSet("Blink"));
        Assert.False(hero.GetComponent<Animator>().IsTriggerSet("Spell"));

        // Adding 200 is clamped to the maximum of 100.
        mp.UpdataMP(200);
        Assert.Equal(100, (int)Inspector.Get(mp, "CurrentMP"));
        // C is released and pressed again because the spell fires on a new press, not on a held
        // key.
        Input.Release("C");
        Engine.Step();
        Input.Press("C");
        Engine.Step();
        Assert.True(hero.GetComponent<Animator>().IsTriggerSet("Spell"));
        // The spell used up the full 100.
        Assert.Equal(0, (int)Inspector.Get(mp, "CurrentMP"));
    }

    /// <summary>
    /// The gauge starts full; a spell takes all 100, a second attempt fails and blinks the bar, and
    /// it refills at 5 per second.
    /// </summary>
    [Fact]
    public void APlayerSpellGaugeNeedsAHundredAndRefillsFivePerSecond()
    {
        GameObject go = Scenes.Node("SP");
        PlayerSP sp = Scenes.Add<PlayerSP>(go, "MaximumSP", 100, "spSlider", Scenes.Bar(go, "Bar"));
        Scenes.Wake();
        Assert.True(sp.CButtonDown());
        Assert.Equal(0, sp.CurrentSP);
        Assert.False(sp.CButtonDown());
        Assert.True(sp.spSlider.animator.IsTriggerSet("Blink"));
        Engine.Run(1);
        Assert.Equal(5, sp.CurrentSP);
    }

    /// <summary>
    /// With a 2 s cooldown the boss's gauge bar is at half after 1 s; TheWorld(true) pauses the
    /// refill, and the cooldown completes only once it is switched off again.
    /// </summary>
    [Fact]
    public void ABossSpellGaugeRefillsOverItsCooldownButNotInAStopInTime()
    {
        GameObject go = Scenes.Node("Boss");
        UISlider bar = Scenes.Bar(go, "Bar");
        // Bar type 5 is fillX wide at full, so with fillX 100 the fill width reads as the
        // percentage of the cooldown done.
        Set(bar, "type", 5, "fillX", 100f);
        BossSP sp = Scenes.Add<BossSP>(go, "cd", 2f, "spSlider", bar);
        BossMP mp = Scenes.Add<BossMP>(go, "MaximumMP", 8);
        Scenes.Wake();
        Engine.Step();
        // Timer0 reports the cooldown as done before the first spell.
        Assert.True(sp.Timer0());
        Assert.False(mp.MaxMP());

        sp.Spell();
        Engine.Run(1);
        Assert.False(sp.Timer0());
        // One second of a 2 s cooldown: 100 * 1 / 2 = 50.
        Assert.Equal(50, bar.fill[0].sizeDelta.x, 0);
        sp.TheWorld(true);
        Engine.Run(2);
        // Two seconds of stopped time leave the cooldown where it was.
        Assert.False(sp.Timer0());
        Assert.True(mp.MaxMP());
        sp.TheWorld(false);
        Engine.Run(1.1f);
        // Another 1.1 s completes the remaining second.
        Assert.True(sp.Timer0());
    }
    #endregion

    #region Projectiles
    /// <summary>
    /// The gunner fires pooled bullets on the alternating intervals in attackSpeed; each bullet
    /// switches itself off after its dur and goes back into use, so the pool grows only to the
    /// number that overlap.
    /// </summary>
    [Fact]
    public void PooledBulletsFlyExpireAndAreReused()
    {
        Level();
        GameObject go = Scenes.Node("Pop", null, 4, 3);
        GunnerVelocity gunner = Velocity(go, BulletPrefab<BulletVelocity>(10, "Speed", 6f, "dur", 0.3f));
        Scenes.Add<PopComponent>(go, "gunnerVelocity", gunner, "attackSpeed", new[] { 0.5f, 0.2f });
        Scenes.Wake();
        // The pooler's private list, in the order the objects were created.
        List<GameObject> pool = (List<GameObject>)Inspector.Get(gunner.objectPooler, "pool");

        Engine.Step();
        Assert.True(pool[0].activeSelf);
        // Speed 6 along the default angle gives (6, 0).
        Assert.Equal(new Vector2(6, 0), pool[0].GetComponent<Rigidbody2D>().velocity);
        Engine.Run(0.25f);
        // The 0.2 s interval has passed by 0.25 s, so a second pooled bullet fires while the first
        // still flies.
        Assert.True(pool[1].activeSelf);
        Engine.Run(0.1f);
        // At 0.35 s the first bullet has outlived its 0.3 s dur and is inactive.
        Assert.False(pool[0].activeSelf);
        Engine.Run(0.4f);
        // The next shot, 0.5 s after the second, comes before 0.75 s and reuses the first,
        // inactive object instead of making a new one.
        Assert.True(pool[0].activeSelf);
        Engine.Run(1);
        // After another second of firing, three objects are enough to cover every overlap.
        Assert.Equal(3, pool.Count);
    }

    /// <summary>
    /// A gun fires volleys of a spread (75, 90 and 105 degrees) DistanceOfBullet apart.
    /// </summary>
    [Fact]
    public void AGunFiresItsSpreadInVolleys()
    {
        Level();
        GameObject go = Scenes.Node("Gunner", null, 4, 3);
        Shoot shoot = Guns(go, 1);
        // Three bullets 15 degrees apart around 90 degrees give 75, 90 and 105.
        Set(shoot.guns[0], "NumberOfBullet", 3, "DistanceOfBullet", 0.1f, "RaycastAccurate", 3, "AngleDistance", 15, "ShootAngle", 90);
        GunnerShoot gunner = Scenes.Add<GunnerShoot>(go, "shoot", shoot);
        Scenes.Wake();

        gunner.Fire(true, null);
        BulletM[] bullets = UnityEngine.Object.FindObjectsOfType<BulletM>();
        Assert.Equal(3, bullets.Length);
        // The middle bullet flies straight up at speed 8.
        Assert.Contains(bullets, b => Vector2.Distance(b.GetComponent<Rigidbody2D>().velocity, new Vector2(0, 8)) < 0.01f);
        // At 105 degrees the x speed is 8 * cos 105, about -2.07, so it is below -2.
        Assert.Contains(bullets, b => b.GetComponent<Rigidbody2D>().velocity.x < -2);
        Engine.Run(0.15f);
        // By 0.15 s a second volley has been fired and by 0.65 s a third, for nine bullets in all.
        Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<BulletM>().Length);
        Engine.Run(0.5f);
        Assert.Equal(9, UnityEngine.Object.FindObjectsOfType<BulletM>().Length);
    }

    /// <summary>
    /// A bullet shot down to 0 HP dies and disables its collider, damage and motion; deactivating
    /// it and switching it on again restores its HP and its collider and damage.
    /// </summary>
    [Fact]
    public void AShotDownBulletStopsHittingUntilItIsReused()
    {
        Level();
        GameObject prefab = BulletPrefab<BulletM>();
        // On layer Player2 the bullet is reached by the hit box below, and the box collider makes
        // it hittable.
        prefab.layer = LayerMask.NameToLayer("Player2");
        prefab.AddComponent<BoxCollider2D>();
        Scenes.Add<BulletUnit>(prefab, "MaximumHP", 5, "damager", prefab.GetComponent<Damager>());
        GameObject bullet = UnityEngine.Object.Instantiate(prefab, new Vector3(4, 0, 0), Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 0);
        Hit(4, 0, 10, "Player2");
        Engine.Step();
        // 10 damage against 5 HP stops at 0.
        Assert.Equal(0, bullet.GetComponent<BulletUnit>().CurrentHP);
        Assert.True(bullet.GetComponent<Animator>().IsTriggerSet("Death"));
        Assert.False(bullet.GetComponent<BoxCollider2D>().enabled);
        Assert.False(bullet.GetComponent<Damager>().enabled);
        Assert.Equal(Vector2.zero, bullet.GetComponent<Rigidbody2D>().velocity);

        // The animation behaviour's exit is called by hand, as the death state would call it, to
        // switch the bullet off.
        ScriptableObject.CreateInstance<BulletActiveFalse>().OnStateExit(bullet.GetComponent<Animator>(), default, 0);
        Assert.False(bullet.activeSelf);
        bullet.SetActive(true);
        // Activating it again brings back its full 5 HP and turns its collider and damage back on.
        Assert.Equal(5, bullet.GetComponent<BulletUnit>().CurrentHP);
        Assert.True(bullet.GetComponent<BoxCollider2D>().enabled);
        Assert.True(bullet.GetComponent<Damager>().enabled);
    }

    /// <summary>
    /// The knight's bullet flies to where the hero stood and back, then lets its shooter go on
    /// (MoveAttack); a path bullet whose shooter is dead is removed.
    /// </summary>
    [Fact]
    public void APathBulletReturnsToItsShooterAndDiesWithIt()
    {
        Level();
        GameObject bullet = BulletPrefab<BulletKnightMan>(10, "moveSpeed", 8f);
        AI knight = Enemy<AIKnightMan>(4, 0, "bullet", bullet);
        // The knight shoots from its own position, so its bullet starts at x 4.
        Set(knight, "shootPoint", knight.transform);
        knight.SendMessage("AnimAttack");
        BulletKnightMan shot = UnityEngine.Object.FindObjectOfType<BulletKnightMan>();
        // The hero stands at x 0, 4 units away; at speed 8 that takes 0.5 s.
        Engine.Run(0.5f);
        Assert.Equal(0, shot.transform.position.x, 3);
        Engine.Run(0.6f);
        // By 1.1 s the shot has flown back and been destroyed, and the knight's MoveAttack trigger
        // is set.
        Assert.True(shot == null);
        Assert.True(knight.GetComponent<Animator>().IsTriggerSet("MoveAttack"));

        knight.SendMessage("AnimAttack");
        // A second shot is fired and the knight is killed with 100 damage; after two steps no
        // knight bullet is left.
        Hit(knight.transform.position.x, knight.transform.position.y, 100, "Player2");
        Engine.Step();
        Engine.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<BulletKnightMan>());
    }

    /// <summary>
    /// GunnerBobobo spawns every attackSpeed; GunnerRedHot drops a pair i/2 to each side, none past
    /// its radius; GunnerBroken fires each of its guns once at start; GunnerKakyoinWeb at point i.
    /// </summary>
    [Fact]
    public void SpawnersPlaceTheirBullets()
    {
        Level();
        GameObject go = Scenes.Node("Spawners", null, 4, 3);
        GameObject ball = Scenes.Effect("Ball");
        // An attackSpeed of 0.5 spawns a ball at 0, 0.5 and 1.0 s, so three within 1.1 s.
        Scenes.Add<GunnerBobobo>(go, "instGO", ball, "shootPoint", go.transform, "attackSpeed", 0.5f);
        Scenes.Add<GunnerRedHot>(go, "Bullet", Scenes.Effect("Drop"), "radius", 2);
        // With count 2 and three guns, two BulletM are in the scene after 1.1 s.
        Scenes.Add<GunnerBroken>(go, "count", 2, "shoot", Guns(go, 3));
        // Node coordinates here are relative to the parent: Web1 at (2, 0) under go at (4, 3) sits
        // at (6, 3).
        Scenes.Add<GunnerKakyoinWeb>(go, "Bullet", Scenes.Effect("Web"), "SpellTransform", new[] { go.transform, Scenes.Node("Web1", go, 2, 0).transform });
        Scenes.Wake();
        Engine.Run(1.1f);
        Assert.Equal(3, Count("Ball(Clone)"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<BulletM>().Length);

        // Bullet1 with 2 drops a pair one unit either side of x 4, at 5 and 3; Bullet1 with 3 adds
        // no drops, so those two are all there is.
        go.SendMessage("Bullet1", 2);
        go.SendMessage("Bullet1", 3);
        Assert.Equal(new[] { 5f, 3f }, Array.ConvertAll(Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Drop(Clone)"), t => t.position.x));
        // AnimShoot with 1 places the web at SpellTransform[1], the Web1 node.
        go.SendMessage("AnimShoot", 1);
        Assert.Equal(new Vector3(6, 3, 0), GameObject.Find("Web(Clone)").transform.position);
    }

    static int Count(string name)
    {
        // Counts active objects with the given name; clones carry a "(Clone)" suffix.
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name).Length;
    }
    #endregion

    #region Items
    /// <summary>
    /// A max HP upgrade raises the bar at once, is saved as collected (turning into a potion
    /// thereafter), and the hero of the next run starts with the raised maximum.
    /// </summary>
    [Fact]
    public void AMaxHpUpgradePickedUpRaisesTheBarAndIsSavedAsCollected()
    {
        GameObject hero = Level();
        GameObject potion = Engine.NewPrefab("Potion0");
        // Types 2 and id 3 at x 0.5 overlap the hero, so the next step picks it up.
        Item<Items>(0.5f, "types", 2, "id", 3, "Potion0", potion);
        Engine.Step();
        PlayerControl control = hero.GetComponent<PlayerControl>();
        // 100 + 20 = 120, and the bar text shows current over the new maximum.
        Assert.Equal(120, control.MaximumHP);
        Assert.Equal("100/120", ((Text)Inspector.Get(control.hpSlider, "hpNum")).text);
        Assert.True(((GameObject)Inspector.Get(TipsManager.instance, "tips")).activeSelf);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Items>());
        // The pickup is written to the save at once: save slot 3 is marked collected and one max
        // HP upgrade is counted.
        Assert.True(ReadAllText.CollectItems().Collected[3]);
        Assert.Equal(1, ReadAllText.PlayerData().MaxHpUp);

        // The same item placed far from the hero at x 20 removes itself on its first step and
        // leaves a Potion0 where it stood, because id 3 is already collected.
        Item<Items>(20, "types", 2, "id", 3, "Potion0", potion);
        Engine.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Items>());
        Assert.Equal(new Vector3(20, 0, 0), GameObject.Find("Potion0(Clone)").transform.position);

        Restart();
        Assert.Equal(120, Hero.MaximumHP);
        Assert.Equal(120, Hero.CurrentHP);
    }

    /// <summary>
    /// A max MP upgrade saves its id and one MP upgrade, and the next run's hero has 20 more MP;
    /// Iggy always saves slot 9 and the Iggy flag. Neither is there to take again in the next run.
    /// </summary>
    [Theory]
    [InlineData(3, 5, 5, 1, false)]
    [InlineData(4, 5, 9, 0, true)]
    public void UpgradesPickedUpAreSaved(int type, int id, int slot, int mpUps, bool iggy)
    {
        GameObject hero = Level();
        Item<Items>(0.5f, "types", type, "id", id);
        Engine.Step();
        // Type 3 raises the maximum MP by 20 to 120; type 4 leaves it at 100.
        Assert.Equal(type == 3 ? 120 : 100, (int)Inspector.Get(hero.GetComponent<PlayerMP>(), "MaximumMP"));
        // The first collected save slot: the id 5 for type 3, always 9 for type 4.
        Assert.Equal(slot, Array.IndexOf(ReadAllText.CollectItems().Collected, true));
        Assert.Equal(mpUps, ReadAllText.PlayerData().MaxMpUp);
        Assert.Equal(iggy, ReadAllText.PlayerData().Iggy);

        Restart();
        // The new run's hero gets 100 + 20 * mpUps, and its HP maximum stays 100.
        Assert.Equal(100 + 20 * mpUps, (int)Inspector.Get(Hero.GetComponent<PlayerMP>(), "MaximumMP"));
        Assert.Equal(100, Hero.MaximumHP);
        // Far from the hero, the already-collected item removes itself anyway.
        Item<Items>(20, "types", type, "id", id, "Potion2", Engine.NewPrefab("Potion2"));
        Engine.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Items>());
    }

    /// <summary>The level menu's restart, and the new hero spawned.</summary>
    static void Restart()
    {
        // Restart2 is the menu's restart; 1.3 s lets the new hero spawn.
        UnityEngine.Object.FindObjectOfType<MenuUI>().Restart2();
        Engine.Run(1.3f);
    }

    /// <summary>
    /// Read through LevelManager, so it points at the respawned hero rather than the one Level()
    /// returned.
    /// </summary>
    static PlayerControl Hero => Singleton<LevelManager>.Instance.player.GetComponent<PlayerControl>();

    /// <summary>
    /// A salve of type 0 heals HP up to the maximum, type 1 gives MP; the hero takes it, an enemy
    /// walking through leaves it.
    /// </summary>
    [Theory]
    [InlineData(0, 100, 0)]
    [InlineData(1, 80, 30)]
    public void ASalveRestoresHpOrMpForTheHeroOnly(int type, int hp, int mp)
    {
        GameObject hero = Level();
        // Regeneration is off, so MP changes only through the salve.
        hero.GetComponent<PlayerMP>().SetMpRegen(0);
        // The hit leaves the hero at 100 - 20 = 80 HP before any salve.
        Hit(0, 0, 20, "Player1", "dur", -1f);
        Engine.Step();
        int mp0 = (int)Inspector.Get(hero.GetComponent<PlayerMP>(), "CurrentMP");
        Item<HealingSalve>(0.5f, "type", type, "HealthToGive", 30);
        // The salve at x 7 is out of the hero's reach and is still there afterwards.
        HealingSalve left = Item<HealingSalve>(7, "type", type, "HealthToGive", 30);
        Engine.Run(0.1f);
        // Type 0 heals 80 + 30, capped at 100; type 1 leaves HP at 80 and adds the 30 to MP.
        Assert.Equal(hp, hero.GetComponent<Unit>().CurrentHP);
        Assert.Equal(mp0 + mp, (int)Inspector.Get(hero.GetComponent<PlayerMP>(), "CurrentMP"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<HealingSalve>());
        Assert.True(left != null);
    }

    /// <summary>Wamuu's weapon only disappears when the hero takes it.</summary>
    [Fact]
    public void WamuusWeaponIsTakenWithoutEffect()
    {
        GameObject hero = Level();
        Item<WamuuWeapon>(0.5f);
        Engine.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<WamuuWeapon>());
        Assert.Equal(100, hero.GetComponent<Unit>().CurrentHP);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ACombustibleBurstsIntoFlameAndIsHiddenOrGone(bool destroy)
    {
        // The barrel at (3, 1) is where its flame must appear.
        GameObject go = Scenes.Node("Barrel", null, 3, 1);
        Combustible barrel = Scenes.Add<Combustible>(go, "destroy", destroy, "flame", Scenes.Effect("Flame"));
        Scenes.Wake();
        barrel.Ignition();
        Engine.Step();
        Assert.Equal(new Vector3(3, 1, 0), GameObject.Find("Flame(Clone)").transform.position);
        Assert.False(go.activeSelf);
        // Both variants hide the barrel; only destroy true removes it, and a destroyed object
        // compares equal to null.
        Assert.Equal(destroy, go == null);
    }

    /// <summary>A pickup T with a 1x1 trigger at (x, 0) and the collect sounds, woken.</summary>
    static T Item<T>(float x, params object[] fields) where T : MonoBehaviour
    {
        GameObject go = Scenes.Node(typeof(T).Name, null, x, 0);
        // A trigger collider so the hero's overlap reaches the item's trigger messages without
        // pushing it.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        T item = Scenes.Add<T>(go);
        if (item is Items)
        {
            // Only Items get the collect clips, one more than Scenes.HeroCount, set before the
            // caller's fields so those fields can replace them.
            Set(item, "collect", Scenes.Clips("collect", Scenes.HeroCount + 1));
        }
        Set(item, fields);
        Scenes.Wake();
        return item;
    }
    #endregion

    #region Time stop
    /// <summary>
    /// Jotaro's air spell (skill 9) stops time for five seconds: enemies, bullets, gunners, moving
    /// platforms and environment bodies hold still under a tint and a buff icon, then go on as they
    /// were.
    /// </summary>
    [Fact]
    public void AStopInTimeFreezesTheLevelForFiveSeconds()
    {
        // The skill is unlocked before Level() so the hero is built with it.
        TempData.SetJotSkillUnlocked(9);
        GameObject hero = Level();
        // 100 MP pays for the spell.
        hero.GetComponent<PlayerMP>().UpdataMP(100);
        AI enemy = UnityEngine.Object.FindObjectOfType<AIPatrolKoukerQ>();
        GameObject platform = Scenes.Node("Platform", null, -6, 4);
        platform.tag = "MovingPlatform";
        Scenes.Add<MovingPlatform>(platform, "points", new[] { platform.transform, Scenes.Node("End", platform, -4, 0).transform });
        GameObject crate = Body("Crate", -3, 6, "Environment", "Default");
        crate.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        crate.AddComponent<Environment>();
        GameObject gunner = Scenes.Node("Gunner", null, 8, 3);
        gunner.tag = "Bullet";
        // A spawn interval of 0.05 s would add many shots within 2.5 s if time kept running.
        Scenes.Add<GunnerBobobo>(gunner, "instGO", Engine.NewPrefab("Shot"), "shootPoint", gunner.transform, "attackSpeed", 0.05f);
        Scenes.Wake();
        GameObject bullet = UnityEngine.Object.Instantiate(BulletPrefab<BulletVelocity>(10, "Speed", 3f, "ay", -0.05f), new Vector3(3, 3, 0), Quaternion.identity);
        bullet.GetComponent<BulletVelocity>().SetVelocity(90, true);

        // A press to jump and 0.1 s in the air come first because the air version of the spell is
        // the one under test.
        Input.Press("A");
        Engine.Step();
        Input.Release("A");
        Engine.Run(0.1f);
        Input.Press("C");
        Engine.Step();
        Input.Release("C");
        // Positions are taken after the cast, so every frozen object must still match them 2.5 s
        // later.
        Transform[] frozen = { enemy.transform, platform.transform, crate.transform, bullet.transform };
        Vector3[] at = Array.ConvertAll(frozen, t => t.position);
        Vector2 velocity = (Vector2)Inspector.Get(bullet.GetComponent<BulletVelocity>(), "initVelocity");
        int shots = Count("Shot(Clone)");
        Engine.Run(2.5f);
        Assert.Equal(at, Array.ConvertAll(frozen, t => t.position));
        Assert.Equal(shots, Count("Shot(Clone)"));
        Assert.Equal(0, enemy.GetComponent<Animator>().speed);
        Assert.Equal(0.5f, ((Image)Inspector.Get(Singleton<TheWorldColorS>.Instance, "tint")).color.a);
        // Halfway through the five seconds the buff icon's fill is about 0.5.
        Assert.InRange(Singleton<BuffUI>.Instance.fill.fillAmount, 0.45f, 0.55f);

        // 2.5 + 2.6 = 5.1 s, past the end of the stop, so everything moves again and the shots
        // have resumed.
        Engine.Run(2.6f);
        Assert.All(frozen, t => Assert.NotEqual(at[Array.IndexOf(frozen, t)], t.position));
        Assert.True(Count("Shot(Clone)") > shots);
        Assert.Equal(1, enemy.GetComponent<Animator>().speed);
        Assert.Equal(0, ((Image)Inspector.Get(Singleton<TheWorldColorS>.Instance, "tint")).color.a);
        Assert.False(Singleton<BuffUI>.Instance.buff.activeSelf);
    }

    /// <summary>A stand's time stop (an animation event) freezes enemies and ends by itself after five seconds.</summary>
    [Fact]
    public void AStandsStopInTimeEndsByItself()
    {
        GameObject hero = Level();
        AI enemy = UnityEngine.Object.FindObjectOfType<AIPatrolKoukerQ>();
        GameObject stand = Scenes.Node("TheWorld", hero);
        stand.AddComponent<Animator>();
        // The stand is a child of the hero and is given the hero's control.
        Scenes.Add<StandStarPTheWorld>(stand, "playerControl", hero.GetComponent<PlayerControl>());
        // Sent as the animation event would be, to start the stop.
        stand.SendMessage("AnimSpellTheWorld");
        float x = enemy.transform.position.x;
        Engine.Run(4.9f);
        // Frozen at 4.9 s, moving again by 5.2 s.
        Assert.Equal(x, enemy.transform.position.x);
        Engine.Run(0.3f);
        Assert.NotEqual(x, enemy.transform.position.x);
    }
    #endregion

    #region HUD
    /// <summary>
    /// The hero's bar (type 0, one unit per 2 HP, rounded up: 1 HP still shows) drops at once, its
    /// trailing fill a second later.
    /// </summary>
    [Fact]
    public void TheHerosHpBarShowsAHitAndTrailsIt()
    {
        GameObject hero = Level();
        UISlider bar = hero.GetComponent<PlayerControl>().hpSlider;
        // 99 damage leaves 1 HP.
        Hit(0, 0, 99, "Player1");
        Engine.Step();
        Assert.Equal("1/100", ((Text)Inspector.Get(bar, "hpNum")).text);
        // One unit per 2 HP rounded up: 1 HP still gives a width of 1.
        Assert.Equal(1, bar.fill[0].sizeDelta.x);
        Assert.Equal(52, bar.bg.sizeDelta.x);
        Engine.Run(0.9f);
        // At 0.9 s the trailing fill still shows the full 100 / 2 = 50.
        Assert.Equal(50, bar.fill[1].sizeDelta.x);
        Engine.Run(0.7f);
        // By 1.6 s it has caught up with the value.
        Assert.Equal(1, bar.fill[1].sizeDelta.x);
    }

    /// <summary>
    /// Type 1 sets both fills to half the value; type 4 is 50 wide when full; type 5 is fillX
    /// (200) wide and its trailing fill follows after a second.
    /// </summary>
    [Theory]
    [InlineData(1, 30, 30)]
    [InlineData(4, 30, 0)]
    [InlineData(5, 120, 120)]
    public void BarsFillByTheirType(int type, float fill, float trailing)
    {
        GameObject go = Scenes.Panel(Scenes.Node("Canvas"), "");
        UISlider bar = Set(Scenes.Bar(go, "Bar"), "type", type);
        Scenes.Wake();
        // The maximum is set before the value, so 60 is read against 100.
        bar.UpdateMaxValue(100);
        bar.UpdateValue(60);
        Assert.Equal("60/100", ((Text)Inspector.Get(bar, "hpNum")).text);
        // Type 1: 60 / 2 = 30. Type 4: 60% of 50 = 30. Type 5: 60% of fillX, here 120.
        Assert.Equal(fill, bar.fill[0].sizeDelta.x, 3);
        Engine.Run(2);
        // After 2 s the trailing fill reads 30 for type 1, 0 for type 4 and has followed to 120
        // for type 5.
        Assert.Equal(trailing, bar.fill[1].sizeDelta.x, 3);
    }

    /// <summary>
    /// Damage to an enemy floats in style 0, to the hero (layer Player1) in style 1 and heals in
    /// style 2, digits right to left, leading zeros blank (sprite 10).
    /// </summary>
    [Theory]
    [InlineData("Player2", -347, "num0_7", "num0_4", "num0_3")]
    [InlineData("Player1", -5, "num1_5", "num1_10", "num1_10")]
    [InlineData("Player2", 25, "num2_5", "num2_2", "num2_10")]
    public void DamageAndHealsFloatAsDigits(string layer, int change, params string[] digits)
    {
        GameObject hero = Level();
        // The enemy gets 1000 HP so that 347 damage leaves it alive.
        Unit unit = layer == "Player1" ? hero.GetComponent<Unit>() : Enemy<AISharakuHosuke>(4, 0, "MaximumHP", 1000);
        if (change < 0)
        {
            // The hit is aimed at the unit's own x, on the layer that reaches it.
            Hit(unit.transform.position.x, 0, -change, layer);
            Engine.Step();
        }
        else
        {
            unit.Heal(change);
        }
        // The number is found at the unit's position.
        FloatNumber number = Array.Find(UnityEngine.Object.FindObjectsOfType<FloatNumber>(), n => n.transform.position == unit.transform.position);
        Image[] nums = (Image[])Inspector.Get(number, "nums");
        // Digits run right to left: 347 gives 7, 4, 3; 5 gives 5 then two blanks (sprite 10); 25
        // gives 5, 2, blank.
        Assert.Equal(digits, Array.ConvertAll(nums, n => n.sprite.name));
        // The number rises at an upward speed of 5.
        Assert.Equal(5, number.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void NoDigitsFloatWhenTheOptionIsOff()
    {
        // The options are saved before Level() so the new level reads them with the number display
        // turned off.
        SaveData.SaveCurrentOptions(0.7f, 0.7f, false, false, true, 0, 0);
        Level();
        Hit(0, 0, 5, "Player1");
        Engine.Step();
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<FloatNumber>());
    }
    #endregion
}
