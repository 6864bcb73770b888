/*
 * Plays each hero through stage 0, starting from a checkpoint, by pressing keys through Input and
 * stepping the Engine. The tests stand in for the Animator by sending animation events with
 * SendMessage. Spawn loads the level and fills in the hero, enemy and mp fields, which the Anim,
 * StandAnim, EnemyAnim, Mp and MpBar properties read, so Spawn must come before any of them.
 * Unlock is always called before Spawn, since skill upgrades are bought before the level starts.
 * Charge pins MP with regeneration stopped, so MP checks see only what a skill spent. Strike, Blow
 * and AirJumps turn hit boxes, enemy blows and air jumps into HP and velocity numbers the tests
 * can check.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The heroes (moves, attacks, skills, MP, stands, summons and skill upgrades) and the mini-game
/// car, played in a level through the keys and the animation events the engine
/// would call. The heroes and the car are the prefabs of Scenes' Level scene.
/// </summary>
public class HeroTests : GameTest
{
    /// <summary>
    /// The hero, the section's enemy and the hero's MP component, set by Spawn for the current
    /// test.
    /// </summary>
    GameObject hero;
    Unit enemy;
    PlayerMP mp;

    #region One test per hero
    [Fact]
    public void JotaroWalksJumpsPunchesAndSpendsMpToFreezeTheNearestEnemy()
    {
        PlayerControl jot = Spawn(0);
        MoveJumpAttack(jot);
        Assert.True(Anim.IsTriggerSet("Attack"));
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        // Star Platinum's attack box hits for 5, and hits again only after AnimAttackClear.
        Strike(Field<Damager>(jot.playerStand, "damagerAttack"), 5, jot.playerStand, "AnimAttackClear");

        Charge(100);
        Tap("A");
        // The first C comes 0.1 s into a jump and spends nothing.
        Engine.Run(0.1f);
        Tap("C");
        Assert.Equal(100, Mp);
        Engine.Run(1f);
        Tap("C");
        // A C a second later spends all 100 MP and freezes the nearest enemy, whose animator speed
        // drops to 0.
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        Assert.True(StandAnim.IsTriggerSet("Spell"));
        Assert.Equal(0f, EnemyAnim.speed);
        enemy.transform.position = new Vector3(100, 0, 0);
        // With the enemy moved 100 units away, the skill still takes all 100 MP.
        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Engine.Run(3.4f);
        // The freeze lifts by 3.4 s, when the enemy's animator speed is back to 1.
        Assert.Equal(1f, EnemyAnim.speed);
    }

    [Fact]
    public void KakyoinWalksJumpsShootsAndSpendsMpOnAnEmeraldBarrageOrWithSkillSixOnAWebFromTheAir()
    {
        // Skill 6 is what turns Kakyoin's air skill into a web.
        Unlock(1, 6);
        PlayerControl kak = Spawn(1);
        MoveJumpAttack(kak);
        Assert.True(Anim.IsTriggerSet("Attack"));
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        // The stand's attack event, with argument 0, fires the shot; 0.2 s later the enemy is at
        // 28 HP.
        kak.playerStand.SendMessage("AnimAttack", 0);
        Engine.Run(0.2f);
        Assert.Equal(28, enemy.CurrentHP);

        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell1"));
        Assert.True(StandAnim.IsTriggerSet("Spell1"));
        // On the ground the skill is Spell1, with the KakyoinSpell0 voice on the player source.
        Assert.Equal("KakyoinSpell0", Source("AudioSourcePlayer").clip.name);
        kak.playerStand.SendMessage("AnimSpell1");
        Engine.Run(0.5f);
        // AnimSpell1 releases the barrage, which takes the enemy below 20 HP.
        Assert.True(enemy.CurrentHP < 20);

        Charge(100);
        Tap("A");
        Engine.Run(0.1f);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        hero.SendMessage("AnimSpellAir");
        // In the air, AnimSpellAir places the web at the camera's x and y.
        Assert.Equal((Vector2)Camera.main.transform.position, (Vector2)Live("KakyoinWeb").transform.position);
        // AnimSpellJJ with argument 1 leaves an emerald.
        hero.SendMessage("AnimSpellJJ", 1);
        Assert.NotNull(Live("KakyoinEmerald"));
    }

    [Fact]
    public void PolnareffWalksJumpsThrustsAndSpendsMpOnAFiringChariot()
    {
        PlayerControl pol = Spawn(2);
        MoveJumpAttack(pol);
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        // Silver Chariot's box hits for 6, and hits again only after the stand's AnimAttack event.
        Strike(Field<Damager>(pol.playerStand, "damagerAttack"), 6, pol.playerStand, "AnimAttack");

        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        Assert.True(StandAnim.IsTriggerSet("Spell"));
        // Casting shows the buff icon before any damage is dealt.
        Assert.True(BuffUI.Instance.buff.activeSelf);
        pol.playerStand.SendMessage("AnimSpellFire");
        Engine.Run(0.2f);
        // AnimSpellFire makes the chariot fire; 0.2 s later the enemy is at 15 HP.
        Assert.Equal(15, enemy.CurrentHP);
    }

    [Fact]
    public void AvdolWalksJumpsStrikesAndSpendsMpOnCrossFire()
    {
        PlayerControl avd = Spawn(3);
        MoveJumpAttack(avd);
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        // Avdol's first attack box hits for 6 and has no clearing event, so Strike checks a single
        // hit.
        Strike(Field<GameObject[]>(avd.playerStand, "damagerAttack")[0].GetComponent<Damager>(), 6, null, null);

        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        Assert.True(StandAnim.IsTriggerSet("Spell"));
        avd.playerStand.SendMessage("AnimSpellShoot");
        Engine.Run(0.2f);
        // AnimSpellShoot's cross fire leaves the enemy at 14 HP.
        Assert.Equal(14, enemy.CurrentHP);
    }

    [Fact]
    public void DioWalksJumpsStrikesAndStopsTimeForMpWhileHisKnivesWait()
    {
        PlayerControl dio = Spawn(4);
        MoveJumpAttack(dio);
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        // The first of The World's boxes hits for 6, and hits again after AnimListClear.
        Strike(Field<Damager[]>(dio.playerStand, "damager")[0], 6, dio.playerStand, "AnimListClear");

        Charge(100);
        Tap("C");
        // The first C does not cast; a second C 0.2 s later does.
        Assert.False(Anim.IsTriggerSet("Spell"));
        Engine.Run(0.2f);
        Tap("C");
        Assert.True(Anim.IsTriggerSet("Spell"));
        // MP is still 100 when the Spell trigger is set; it is spent only by the AnimSpell event.
        Assert.Equal(100, Mp);
        hero.SendMessage("AnimSpell");
        Assert.Equal(0, Mp);
        Assert.Equal(0f, EnemyAnim.speed);
        // Stopping time freezes the enemy and pauses the BGM.
        Assert.False(Source("AudioSourceBGM").isPlaying);
        hero.SendMessage("AnimKnife");
        Engine.Run(0.5f);
        // A thrown knife hits during the stop, leaving the enemy at 18 HP.
        Assert.Equal(18, enemy.CurrentHP);
        Engine.Run(4.8f);
        Assert.Equal(1f, EnemyAnim.speed);
        Assert.True(Source("AudioSourceBGM").isPlaying);
        // When time resumes 4.8 s later, the music plays again and the knives that were waiting
        // hit, bringing the enemy to 9.
        Assert.Equal(9, enemy.CurrentHP);
    }

    [Fact]
    public void TanjirouWalksJumpsChainsSlashesAndSpendsThirtyMpOnAWaterSurfaceSlash()
    {
        // Slot 8 is Tanjirou's second skin, spawned as a Tanjirou.
        Tanjirou tan = (Tanjirou)Spawn(8);
        MoveJumpAttack(tan);
        Assert.True(Anim.IsTriggerSet("Attack"));
        Assert.Equal(0, Anim.GetInteger("Combo"));
        // The first slash hits for 5, and hits again after AnimAttackEnter.
        Strike(tan.damagers[0], 5, tan, "AnimAttackEnter");
        Anim.ResetTrigger("Attack");
        Tap("B");
        // After a slash, B is ignored until AnimUnlockAny opens the combo window.
        Assert.False(Anim.IsTriggerSet("Attack"));
        tan.AnimUnlockAny();
        Tap("B");
        // The next press moves the combo from 0 to 1.
        Assert.Equal(1, Anim.GetInteger("Combo"));
        // StateIdle puts the hero back in Idle before the skill test.
        tan.StateIdle();

        Charge(100);
        Tap("C");
        // The skill costs 30 MP: 100 becomes 70.
        Assert.Equal(70, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        hero.SendMessage("AnimSpell", 0);
        Engine.Step();
        // AnimSpell with argument 0 lands the water slash within one frame, leaving the enemy at
        // 10.
        Assert.Equal(10, enemy.CurrentHP);
    }

    [Fact]
    public void JolyneWalksJumpsStrikesAndSpendsMpFromTheAirToBindTheNearestEnemy()
    {
        PlayerControl jln = Spawn(6);
        MoveJumpAttack(jln);
        Assert.True(StandAnim.IsTriggerSet("Attack"));
        Strike(Field<Damager[]>(jln.playerStand, "damagers")[0], 6, jln.playerStand, "AnimClearIgnoreList");

        Charge(100);
        Tap("C");
        // On the ground, C spends nothing; Jolyne's skill works only from the air.
        Assert.Equal(100, Mp);
        Tap("A");
        Engine.Run(0.1f);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        Assert.True(StandAnim.IsTriggerSet("Spell"));
        Assert.Equal(0f, EnemyAnim.speed);
        hero.SendMessage("AnimSpellExit");
        // The bind keeps the enemy frozen until AnimSpellExit releases it.
        Assert.Equal(1f, EnemyAnim.speed);
    }

    [Fact]
    public void JoestarWalksJumpsPunchesAndHisSkillSwapsToAGunThatSpendsMp()
    {
        PlayerControl jos = Spawn(7);
        MoveJumpAttack(jos);
        Assert.True(Anim.IsTriggerSet("Attack"));
        // Joestar's own box, on him and not on a stand, hits for 5 and again after AnimAttack.
        Strike(Field<Damager>(jos, "damagerAttack"), 5, jos, "AnimAttack");

        Tap("C");
        // C swaps style without spending MP: State becomes 1 and the style1 flag is raised on the
        // UI.
        Assert.Equal(1f, Anim.GetFloat("State"));
        Assert.True(Field<Animator>(jos, "uiFlag").IsTriggerSet("style1"));
        Charge(5);
        // Holding B with the gun out starts firing.
        Input.Press("B");
        Engine.Step();
        Assert.True(Anim.IsTriggerSet("Fire"));
        hero.SendMessage("AnimFire");
        Engine.Run(0.2f);
        Assert.Equal(4, Mp);
        // One shot costs 1 MP (5 to 4) and leaves the enemy at 18.
        Assert.Equal(18, enemy.CurrentHP);
        Input.Release("B");
        Engine.Step();
        // Letting go of B sets firing to -1.
        Assert.Equal(-1f, Anim.GetFloat("firing"));
        Tap("C");
        Assert.Equal(0f, Anim.GetFloat("State"));
    }

    [Fact]
    public void TanjirouWithTheAxeSkinSlashesAndSpendsMpToStopTheNearestEnemy()
    {
        PlayerControl axe = Spawn(5);
        // Slot 5 spawns the axe skin as its own type.
        Assert.IsType<TanjirouAxe>(axe);
        MoveJumpAttack(axe);
        Assert.True(Anim.IsTriggerSet("Attack"));
        // The axe's first box hits for 8.
        Strike(Field<Damager[]>(axe, "damagers")[0], 8, axe, "AnimAttackEnter");
        axe.StateIdle();

        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell"));
        // AnimSpellWorld with 0 freezes the enemy straight away.
        hero.SendMessage("AnimSpellWorld", 0f);
        Assert.Equal(0f, EnemyAnim.speed);
        // With the enemy moved far off, a second cast after StateIdle has no nearest enemy in
        // reach.
        enemy.transform.position = new Vector3(100, 0, 0);
        axe.StateIdle();
        Charge(100);
        Tap("C");
        hero.SendMessage("AnimSpellWorld", 0f);
        Engine.Run(1.6f);
        // 1.6 s later the first freeze has run out.
        Assert.Equal(1f, EnemyAnim.speed);
    }

    [Fact]
    public void CarClimbsWhileAIsHeldSteersBrakesTopsOutAndACrashLosesTheMiniGame()
    {
        // Stage 32 is the car mini-game; it is loaded straight away, without a checkpoint.
        TempData.SetStageID(32);
        TempData.LoadLevel();
        Scenes.Persistent();
        LevelManager level = Scenes.Level();
        Engine.Run(1.2f);
        CarControl car = level.player.GetComponent<CarControl>();
        Rigidbody2D body = car.GetComponent<Rigidbody2D>();

        Input.Press("A");
        Engine.Step();
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        Engine.Run(1f);
        // Holding A for a second builds currSpeedY to between 55 and 61.
        Assert.InRange(car.currSpeedY, 55, 61);
        // Vertical velocity is currSpeedY / 16, and steering right adds 3.75 to x.
        Assert.Equal(new Vector2(3.75f, car.currSpeedY / 16), body.velocity);
        Assert.True(car.transform.position.x > 3 && car.transform.position.y > 1);
        Input.Release("Horizontal");
        Engine.Run(6f);
        // After six more seconds the speed is capped at 450, giving 450 / 16 = 28.125 upward, with
        // no sideways speed once steering is released.
        Assert.Equal(450, car.currSpeedY);
        Assert.Equal(new Vector2(0, 28.125f), body.velocity);
        Input.Release("A");
        Engine.Run(2f);
        Assert.Equal(0, car.currSpeedY);
        // Releasing A brakes the car to a standstill within two seconds.
        Assert.Equal(Vector2.zero, body.velocity);

        GameObject rock = Scenes.Node("Rock", null, car.transform.position.x, car.transform.position.y + 3);
        // A rock three units above the car deals 10 damage to the Player1 layer.
        Scenes.Add<Damager>(rock, "size", new Vector2(2, 2), "damage", 10, "Layers", (LayerMask)LayerMask.GetMask("Player1"));
        Scenes.Wake();
        Input.Press("A");
        Engine.Run(1f);
        Assert.Equal(0, car.CurrentHP);
        Assert.Equal("miniGameSystem1", Source("AudioSourceBGM").clip.name);
        // Driving into it leaves the car at 0 HP, switches the BGM to miniGameSystem1 and sets off
        // the lose screen.
        Assert.True(level.animLoseUI.IsTriggerSet("on"));
    }
    #endregion

    #region Rules
    [Fact]
    public void MovingAndAirborneAttacksUseTheirOwnMovesAndWaitForTheCooldown()
    {
        Spawn(0);
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        Engine.Step();
        Tap("B");
        Assert.True(StandAnim.IsTriggerSet("MoveAttack"));
        // B while walking is a move attack, not a standing attack.
        Assert.False(StandAnim.IsTriggerSet("Attack"));
        Input.Release("Horizontal");
        Engine.Step();
        Tap("B");
        // A standing B straight after is refused until the 0.4 s cooldown has passed.
        Assert.False(StandAnim.IsTriggerSet("Attack"));
        Engine.Run(0.4f);
        Tap("B");
        Assert.True(StandAnim.IsTriggerSet("Attack"));

        Engine.Run(0.4f);
        Tap("A");
        Engine.Run(0.2f);
        Tap("B");
        // B in the air gives a jump attack on both the hero and the stand.
        Assert.True(Anim.IsTriggerSet("JumpAttack"));
        Assert.True(StandAnim.IsTriggerSet("JumpAttack"));
    }

    [Theory]
    [InlineData(true, 0.5f, 2f)]
    [InlineData(false, 3.5f, 5f)]
    public void LettingGoOfJumpEarlyCutsTheRiseOnlyWithFreeJump(bool freeJump, float lowest, float highest)
    {
        // The fourth argument is the free-jump option; the other options are passed as fixed
        // values.
        SaveData.SaveCurrentOptions(0.7f, 0.7f, true, freeJump, true, 0, 0);
        Spawn(0);
        Input.Press("A");
        Engine.Run(0.05f);
        // A is held for only 0.05 s before release.
        Input.Release("A");
        float peak = 0;
        // Forty frames are enough to catch the top of the rise.
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            peak = Math.Max(peak, hero.transform.position.y);
        }
        // With free jump the peak stays between 0.5 and 2; without it the full jump reaches 3.5 to
        // 5.
        Assert.InRange(peak, lowest, highest);
    }

    /// <summary>
    /// Presses A twice in one flight: one air jump for most heroes, two with Polnareff's or
    /// Jolyne's skill 6, Tanjirou's costs 30 MP and the axe has none; a landing gives them back.
    /// </summary>
    [Theory]
    [InlineData(0, -1, 100, 1)]
    [InlineData(2, 6, 100, 2)]
    [InlineData(6, 6, 100, 2)]
    [InlineData(8, -1, 30, 1)]
    [InlineData(8, -1, 29, 0)]
    [InlineData(5, -1, 100, 0)]
    public void AirJumpsPerFlight(int slot, int skill, int mpLeft, int airJumps)
    {
        if (skill >= 0)
        {
            Unlock(slot, skill);
        }
        Spawn(slot);
        // Charge sets the MP the jumps start from; for slot 8, 30 MP buys one air jump and 29 buys
        // none.
        Charge(mpLeft);
        Assert.Equal(airJumps, AirJumps());
        Engine.Run(1.5f);
        // After 1.5 s the hero has landed; StateIdle resets it before the same check is run again.
        hero.SendMessage("StateIdle");
        Charge(mpLeft);
        Assert.Equal(airJumps, AirJumps());
    }

    [Theory]
    [InlineData(0, 100)]
    [InlineData(1, 100)]
    [InlineData(2, 100)]
    [InlineData(3, 100)]
    [InlineData(4, 100)]
    [InlineData(8, 30)]
    [InlineData(5, 100)]
    public void SkillIsRefusedOneMpShortAndTheMpBarBlinks(int slot, int cost)
    {
        Spawn(slot);
        Charge(cost - 1);
        Tap("C");
        // At cost - 1, for example 29 for slot 8, MP stays at 29 and no spell trigger is set.
        Assert.Equal(cost - 1, Mp);
        Assert.False(Anim.IsTriggerSet("Spell") || Anim.IsTriggerSet("Spell1"));
        // A refused skill makes the MP bar blink.
        Assert.True(MpBar.IsTriggerSet("Blink"));
    }

    [Fact]
    public void TanjirousSkillInTheAirSlamsDownForThirtyMp()
    {
        Spawn(8);
        Charge(100);
        Tap("A");
        Engine.Run(0.1f);
        Tap("C");
        Assert.Equal(70, Mp);
        Assert.True(Anim.IsTriggerSet("Slam"));
        // In the air the skill is a slam that costs 30 MP and drives the hero down faster than 19.
        Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y < -19);
    }

    [Fact]
    public void JoestarsClackerHitsOnTheWayOutAndBackAndIsThrownAgainOnlyOnceCaught()
    {
        Spawn(7);
        Input.SetAxis("Horizontal", 1);
        Input.Press("Horizontal");
        Engine.Step();
        Tap("B");
        Assert.True(Anim.IsTriggerSet("MoveAttack"));
        // AnimMoveAttack throws the clacker as ClackerVolley, and its AnimFire shows a spark.
        hero.SendMessage("AnimMoveAttack");
        Live("ClackerVolley").SendMessage("AnimFire");
        Assert.NotNull(Live("ClackerSpark"));
        Anim.ResetTrigger("MoveAttack");
        Engine.Run(0.4f);
        Tap("B");
        Assert.True(Anim.IsTriggerSet("Attack"));
        // While the clacker is out, a B gives a plain Attack, not a second throw.
        Assert.False(Anim.IsTriggerSet("MoveAttack"));
        Input.Release("Horizontal");
        Engine.Run(0.6f);
        Assert.Null(Live("ClackerVolley"));
        // By 0.6 s the volley has come back and is gone, and the enemy is at 24 after hits on the
        // way out and on the way back.
        Assert.Equal(24, enemy.CurrentHP);
        Input.Press("Horizontal");
        Engine.Step();
        Tap("B");
        // Once the clacker is caught, a moving B throws it again.
        Assert.True(Anim.IsTriggerSet("MoveAttack"));
    }

    /// <summary>Polnareff's and Avdol's victory poses leave their effect where they stand.</summary>
    [Theory]
    [InlineData(2, "PolnareffVictory")]
    [InlineData(3, "AvdolVictory")]
    public void VictoryPoseLeavesTheHerosEffect(int slot, string effect)
    {
        Spawn(slot);
        // Victory is called directly; the hero's pose trigger follows within 2.1 s.
        Singleton<LevelManager>.Instance.Victory();
        Engine.Run(2.1f);
        Assert.True(Anim.IsTriggerSet("Victory"));
        hero.SendMessage("AnimVictory");
        // The AnimVictory event leaves the effect at the hero's position.
        Assert.Equal(hero.transform.position, Live(effect).transform.position);
    }
    #endregion

    #region Upgrades
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(6)]
    public void SkillZeroBoughtBeforeTheLevelRaisesMaxHpAndTheHeroStartsFull(int slot)
    {
        Unlock(slot, 0);
        PlayerControl pc = Spawn(slot);
        // Skill 0 raises maximum HP to 130, and the hero starts the level at that full value.
        Assert.Equal(130, pc.MaximumHP);
        Assert.Equal(130, pc.CurrentHP);
    }

    [Fact]
    public void JotarosSkillsFourFiveAndEightStrengthenStarPlatinum()
    {
        Unlock(0, 4, 5, 8);
        PlayerControl jot = Spawn(0);
        // Skill 4 sets the stand's finger parameter, skill 5 gives the jump-jump box 25 damage and
        // skill 8 gives the spell box 6.
        Assert.Equal(1f, StandAnim.GetFloat("finger"));
        Assert.Equal(25, Field<Damager>(jot.playerStand, "damagerJumpJump").damage);
        Assert.Equal(6, Field<Damager>(jot.playerStand, "damagerSpell").damage);
    }

    [Fact]
    public void KakyoinsSkillThreeTurnsTheSpellIntoAComboThatStopsTimeAndTheTimer()
    {
        Unlock(1, 3);
        Spawn(1);
        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Combo"));
        Assert.Equal(0f, EnemyAnim.speed);
        // The combo freezes the enemy and stops the game timer as well.
        Assert.False(Field<bool>(GameTimer.Instance, "timing"));
        // SupportJos is a child of the hero that the combo switches on.
        Assert.True(hero.transform.Find("SupportJos").gameObject.activeSelf);
        hero.SendMessage("AnimComboAudio", 2);
        // AnimComboAudio with 2 starts the timer again.
        Assert.True(Field<bool>(GameTimer.Instance, "timing"));
    }

    [Fact]
    public void AvdolsSkillsAddMpRegenAShotWithoutMpAndSpiritsThatStayWithHim()
    {
        Unlock(3, 1, 2, 5, 6);
        PlayerControl avd = Spawn(3);
        int before = Mp;
        Engine.Run(1.05f);
        // Skill regeneration adds 10 MP in 1.05 s.
        Assert.Equal(before + 10, Mp);

        Charge(0);
        Tap("C");
        // With 0 MP, C still fires Spell1, the free shot; AnimSpellShoot1 leaves the enemy at 25.
        Assert.True(StandAnim.IsTriggerSet("Spell1"));
        avd.playerStand.SendMessage("AnimSpellShoot1");
        Engine.Run(0.5f);
        Assert.Equal(25, enemy.CurrentHP);

        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        avd.playerStand.SendMessage("AnimSpellShoot");
        GameObject spirits = Live("AvdolSpirits");
        // With skill 6, the cross fire leaves spirits whose Spirit child is active.
        Assert.True(spirits.transform.Find("Spirit").gameObject.activeSelf);
        Walk(-1, 0.3f);
        // After a 0.3 s walk left, the spirits are at the hero's position, showing that they move
        // with him.
        Assert.Equal(hero.transform.position, spirits.transform.position);
    }

    [Fact]
    public void DiosSkillSevenAttacksWithoutMpAndSkillSixSwapsOneAirJumpPerTimeStopForTheRoadRoller()
    {
        Unlock(4, 6, 7);
        Spawn(4);
        Charge(0);
        Tap("C");
        // With skill 7, C at 0 MP attacks and the MP bar does not blink.
        Assert.True(Anim.IsTriggerSet("Attack1"));
        Assert.False(MpBar.IsTriggerSet("Blink"));
        Engine.Run(0.5f);
        Charge(100);
        Tap("C");
        // AnimSpell starts the time stop, then the hero jumps.
        hero.SendMessage("AnimSpell");
        Tap("A");
        Engine.Run(0.3f);
        Tap("A");
        Assert.True(Anim.IsTriggerSet("Spell1"));
        // The first air A during the stop is the road roller (Spell1), used in place of the air
        // jump.
        Assert.False(Anim.IsTriggerSet("JumpJump"));
        Tap("A");
        // The next air A is a normal air jump.
        Assert.True(Anim.IsTriggerSet("JumpJump"));
        // The air jump's dive lands in a slam at his feet.
        hero.SendMessage("AnimGround");
        // The slam appears one unit below the hero.
        Assert.Equal(hero.transform.position + new Vector3(0, -1, 0), Live("DioSlam").transform.position);
    }
    [Fact]
    public void PolnareffsSkillThreeGuardsForOneSecondWithoutMpAgainstFrontalHitsUnderFifteen()
    {
        Unlock(2, 3);
        PlayerControl pol = Spawn(2);
        Charge(0);
        Tap("C");
        Assert.True(StandAnim.IsTriggerSet("Guard"));
        Blow(10);
        // The guard costs no MP and blocks a frontal 10-damage blow completely.
        Assert.Equal(100, pol.CurrentHP);
        Blow(20);
        // A 20-damage blow gets through in full: 100 to 80.
        Assert.Equal(80, pol.CurrentHP);
        Engine.Run(1.3f);
        Blow(10);
        // After 1.3 s the guard is over, and a 10-damage blow lands: 80 to 70.
        Assert.Equal(70, pol.CurrentHP);
    }

    [Fact]
    public void JolynesSkillsNineAndSevenCastWebsOnTheGroundSharingAFiveSecondCooldownAndSkillEightCallsJotaroFromTheAir()
    {
        Unlock(6, 7, 8, 9);
        Spawn(6);
        Charge(100);
        Tap("C");
        Assert.Equal(0, Mp);
        Assert.True(Anim.IsTriggerSet("Spell1"));
        hero.SendMessage("AnimSpell1Web");
        // The skill 9 web appears at the camera's x and y.
        Assert.Equal((Vector2)Camera.main.transform.position, (Vector2)Live("JolyneWeb").transform.position);
        Tap("C");
        Assert.False(Anim.IsTriggerSet("Spell2"));
        // A second C within five seconds is refused with a blink, because skills 9 and 7 share one
        // cooldown.
        Assert.True(MpBar.IsTriggerSet("Blink"));
        Engine.Run(5f);
        Tap("C");
        Assert.True(Anim.IsTriggerSet("Spell2"));
        hero.SendMessage("AnimSpell2Web");
        // After five seconds C casts skill 7's web at the hero's x.
        Assert.Equal(hero.transform.position.x, Live("JolyneWeb1").transform.position.x);

        Charge(100);
        Tap("A");
        Engine.Run(0.1f);
        Tap("C");
        Assert.True(Anim.IsTriggerSet("Combo"));
        // In the air, skill 8 calls Jotaro one unit to the right of the enemy.
        Assert.Equal(enemy.transform.position.x + 1, Live("JolyneJotaro").transform.position.x);
        hero.SendMessage("AnimComboAudio", 2);
        Assert.Equal("jotJln4", Source("AudioSourcePlayer").clip.name);
        // AnimComboAudio with 2 plays jotJln4 on the player source, and the game timer is running.
        Assert.True(Field<bool>(GameTimer.Instance, "timing"));
    }
    #endregion

    #region Summons
    [Fact]
    public void KakyoinsAirJumpLeavesAnEmeraldThatFindsTheEnemyAndShootsIt()
    {
        Spawn(1);
        Tap("A");
        Engine.Run(0.3f);
        Tap("A");
        Assert.True(StandAnim.IsTriggerSet("JumpJump"));
        // AnimJumpJump, sent to the hero, leaves an emerald.
        hero.SendMessage("AnimJumpJump");
        KakyoinEmerald emerald = Live("KakyoinEmerald").GetComponent<KakyoinEmerald>();
        Engine.Run(0.1f);
        // Within 0.1 s the emerald has picked the enemy as its target and starts its attack.
        Assert.Same(enemy.gameObject, emerald.AlertTarget);
        Assert.True(emerald.GetComponent<Animator>().IsTriggerSet("Attack"));
        emerald.SendMessage("AnimFire");
        Engine.Run(0.6f);
        // Its AnimFire shot leaves the enemy at 27.
        Assert.Equal(27, enemy.CurrentHP);
    }

    [Fact]
    public void AvdolsAirJumpLeavesAFireCandleThatSeeksTheEnemyAndBurnsIt()
    {
        PlayerControl avd = Spawn(3);
        Tap("A");
        Engine.Run(0.3f);
        Tap("A");
        Assert.True(StandAnim.IsTriggerSet("JumpJump"));
        // For Avdol, the air-jump event is sent to the stand.
        avd.playerStand.SendMessage("AnimJumpJump");
        FireCandle candle = Live("FireCandle").GetComponent<FireCandle>();
        Engine.Step();
        // The candle shows its art one frame after it appears.
        Assert.NotNull(Live("CandleArt"));
        Engine.Run(1.5f);
        Assert.Same(enemy.gameObject, candle.AlertTarget);
        // Within 1.5 s the candle has found the enemy and burned it down to 26.
        Assert.Equal(26, enemy.CurrentHP);
    }

    [Fact]
    public void PolnareffsSkillsFiveAndSixAddAStrikingChariotCopyAndAHigherSecondAirJump()
    {
        Unlock(2, 5, 6);
        PlayerControl pol = Spawn(2);
        Tap("A");
        Engine.Run(0.3f);
        Tap("A");
        Assert.True(StandAnim.IsTriggerSet("JumpJump"));
        pol.playerStand.SendMessage("AnimJumpJump");
        // The event is sent twice, but only one chariot copy appears.
        pol.playerStand.SendMessage("AnimJumpJump");
        Engine.Run(0.05f);
        SilverChariotJumpJump copy = Assert.Single(UnityEngine.Object.FindObjectsOfType<SilverChariotJumpJump>());
        Assert.Same(enemy.gameObject, copy.AlertTarget);
        Assert.True(copy.GetComponent<Animator>().IsTriggerSet("Attack"));
        // The copy's own box hits for 8, with no clearing event.
        Strike(copy.transform.Find("DamagerAttack").GetComponent<Damager>(), 8, null, null);

        Engine.Run(0.2f);
        Tap("A");
        Assert.True(StandAnim.IsTriggerSet("IggyJump"));
        // With skill 6 the second air jump is IggyJump, which lifts the hero faster than 20.
        Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 20);
    }
    #endregion

    #region Driving
    /// <summary>
    /// Setters indexed by prefab slot; each is called with a skill number and 1.
    /// </summary>
    static readonly Action<int, int>[] unlock =
    {
        TempData.SetJotSkillUnlocked, TempData.SetKakSkillUnlocked, TempData.SetPolSkillUnlocked,
        TempData.SetAvdSkillUnlocked, TempData.SetDioSkillUnlocked, null, TempData.SetJlnSkillUnlocked,
    };

    Animator Anim => hero.GetComponent<Animator>();
    Animator StandAnim => hero.GetComponent<PlayerControl>().playerStand.GetComponent<Animator>();
    Animator EnemyAnim => enemy.GetComponent<Animator>();
    /// <summary>
    /// CurrentMP is a private field of PlayerMP, read through the Inspector.
    /// </summary>
    int Mp => (int)Inspector.Get(mp, "CurrentMP");
    /// <summary>
    /// The animator of the MP bar's slider, which plays Blink when a skill is refused.
    /// </summary>
    Animator MpBar => Field<UISlider>(mp, "mpSlider").animator;

    /// <summary>
    /// Starts stage 0 from a checkpoint at x 3 with the hero of prefab slot (8: hero 5 with skin
    /// 1); the section's enemy is set to stand still at x 7.
    /// </summary>
    PlayerControl Spawn(int slot)
    {
        TempData.SetStageID(0);
        // Slot 8 maps to character 5 with skin 1; every other slot is its own character with skin
        // 0.
        TempData.SetCharacterID(slot == 8 ? 5 : slot);
        TempData.SetSkinIDTan(slot == 8 ? 1 : 0);
        TempData.LoadLevel();
        // The checkpoint puts the hero at x 3.
        TempData.CheckPoint(-1, 0, 3, 0);
        Scenes.Persistent();
        LevelManager level = Scenes.Level();
        // The enemy's patrol is zeroed before the level runs, so it stands still at its spawn
        // point.
        TilemapManager.Instance.Tilemaps[0].transform.Find("KoukerQ").GetComponent<AIPatrol>().PatrolV2 = Vector2.zero;
        // The level runs for 1.2 s before the hero and the enemy are looked up.
        Engine.Run(1.2f);
        hero = level.player;
        // The first object tagged AI is taken as the section's enemy.
        enemy = GameObject.FindGameObjectWithTag("AI").GetComponent<Unit>();
        mp = hero.GetComponent<PlayerMP>();
        return hero.GetComponent<PlayerControl>();
    }

    static void Unlock(int slot, params int[] skills)
    {
        foreach (int skill in skills)
        {
            unlock[slot](skill, 1);
        }
    }

    /// <summary>Stops MP regeneration and leaves exactly value MP.</summary>
    void Charge(int value)
    {
        // Regeneration is stopped first, so MP stays fixed afterwards.
        mp.SetMpRegen(0);
        mp.CostMP(1000);
        // Draining 1000 then adding value leaves exactly value: Charge(29) gives 29.
        mp.UpdataMP(value);
    }

    static void Tap(string button)
    {
        Input.Press(button);
        // Two frames, one pressed and one released, so the key is seen going down and then coming
        // up.
        Engine.Step();
        Input.Release(button);
        Engine.Step();
    }

    static void Walk(float axis, float seconds)
    {
        Input.SetAxis("Horizontal", axis);
        Input.Press("Horizontal");
        Engine.Run(seconds);
        Input.Release("Horizontal");
        Engine.Step();
        // The axis is set back to 0 so it does not carry into later input.
        Input.SetAxis("Horizontal", 0);
    }

    /// <summary>
    /// What every hero does: a step left, walking right to x 5, a jump that rises and lands, then B
    /// standing still.
    /// </summary>
    void MoveJumpAttack(PlayerControl pc)
    {
        Walk(-1, 0.1f);
        Assert.False(pc.isFacingRight);
        // From the checkpoint at x 3, half a second of walking right ends between 4.5 and 5.5.
        Walk(1, 0.5f);
        Assert.True(pc.isFacingRight);
        Assert.InRange(hero.transform.position.x, 4.5f, 5.5f);
        Tap("A");
        Engine.Run(0.2f);
        // 0.2 s after the jump the hero is above y 2 and airborne.
        Assert.True(hero.transform.position.y > 2);
        Assert.False(Anim.GetBool("Grounded"));
        Engine.Run(1f);
        Assert.True(Anim.GetBool("Grounded"));
        // A second later it has landed, with y at 0 to one decimal place.
        Assert.Equal(0f, hero.transform.position.y, 1);
        Tap("B");
    }

    /// <summary>
    /// The attack animation switches the hit box on: the enemy loses damage once, again only after
    /// the animation event that clears the box's list (when there is one).
    /// </summary>
    void Strike(Damager hit, int damage, Component clearer, string clearEvent)
    {
        int hp = enemy.CurrentHP;
        hit.gameObject.SetActive(true);
        Engine.Run(0.1f);
        // One hit: from hp, the enemy drops to hp - damage, for example 5 below.
        Assert.Equal(hp - damage, enemy.CurrentHP);
        if (clearer != null)
        {
            clearer.SendMessage(clearEvent);
            Engine.Run(0.1f);
            // The box still overlaps the enemy, so the second hit is due only to the clearing
            // event: hp - 2 × damage.
            Assert.Equal(hp - 2 * damage, enemy.CurrentHP);
        }
        hit.gameObject.SetActive(false);
    }

    /// <summary>An enemy blow of that damage landing on the hero from just in front.</summary>
    void Blow(int damage)
    {
        // 0.8 units to the right of the hero, at its height.
        GameObject blow = Scenes.Node("Blow", null, hero.transform.position.x + 0.8f, hero.transform.position.y);
        Scenes.Add<Damager>(blow, "size", new Vector2(1, 1), "damage", damage, "Layers", (LayerMask)LayerMask.GetMask("Player1"));
        Scenes.Wake();
        Engine.Step();
        // The blow lasts one frame; the extra frame lets the Destroy take effect before the next
        // check.
        UnityEngine.Object.Destroy(blow);
        Engine.Step();
    }

    /// <summary>Jumps and presses A again twice in the air; returns how many presses lifted the hero.</summary>
    int AirJumps()
    {
        // Each air press is 0.3 s after the last, so the hero is already in flight.
        Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
        int lifts = 0;
        Tap("A");
        for (int i = 0; i < 2; i++)
        {
            Engine.Run(0.3f);
            float vy = body.velocity.y;
            Tap("A");
            // A press counts as a lift only if it raises vertical speed by more than 3.
            if (body.velocity.y > vy + 3)
            {
                lifts++;
            }
        }
        return lifts;
    }

    static AudioSource Source(string name) => Field<AudioSource>(SoundManager.Instance, name);

    static T Field<T>(object target, string field) => (T)Inspector.Get(target, field);

    /// <summary>The active copy of a prefab.</summary>
    static GameObject Live(string prefab) => GameObject.Find(prefab + "(Clone)");
    #endregion
}
