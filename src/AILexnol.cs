/*
 * Runs a two-phase boss. AutoDecision stores an action number in actionSelect and starts it, and
 * UpdateAction moves the boss while an approach is in progress. The Anim methods, called from
 * animation events, chain the next trigger, teleport the boss or fire its gunners. Many actions
 * hand over through ActionMoveTowards calls that set currentAction and actionStep, and
 * UpdateAction reads these to choose its branch. Below half health the first phase ends and the
 * second phase cycles a fixed sequence; action3Spell and action8Spell let the 75% and 20% special
 * actions run once.
 */
using UnityEngine;

public class AILexnol : AI
{
    [Header("AILexnol")]
    [SerializeField]
    private AudioClip[] bossAction;

    [Header("state0")]
    [SerializeField]
    private GunnerVelocity[] gunnerMoveAttack;

    [SerializeField]
    private Damager damagerSpellThrow;

    [SerializeField]
    private DamagerCatch damagerSpellCatch;

    /// <summary>
    /// Flips after each action 0 or 1. It starts false, so the first pick is action 1 and later
    /// picks alternate.
    /// </summary>
    private bool aORma;

    [SerializeField]
    private Transform intro1P;

    [SerializeField]
    private GunnerPosition gunnerAction3Axe;

    private bool action3Spell;

    [SerializeField]
    private GunnerPosition gunnerGround;

    [Header("state1")]
    [SerializeField]
    private DamagerCatch damagerAttackCatch;

    [SerializeField]
    private Transform outP;

    [SerializeField]
    private GameObject[] lineGroup;

    [SerializeField]
    private GunnerVelocity gunnerFly;

    /// <summary>
    /// Counts finished fly-fire rounds in action 5. AnimMove2 resets it, and AnimFlyFireExit ends
    /// the action at 4.
    /// </summary>
    private int action5Time;

    [SerializeField]
    private Transform[] action6Transform;

    /// <summary>
    /// Records which entry of action6Transform the boss took; the shadow gets the other one.
    /// </summary>
    private bool action6Left;

    [SerializeField]
    private AILexnolShadow aILexnolShadow;

    [SerializeField]
    private Damager action7damagerAir;

    [SerializeField]
    private GunnerVelocity gunnerAction8;

    /// <summary>
    /// False for the jump-attack half of action 8 and true for the slam half that follows.
    /// AnimMove1 and AnimMove2 read it to pick their step.
    /// </summary>
    private bool action8slam;

    private bool action8Spell;

    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        if (currentState == 0)
        {
            // Phase change: actionSelect becomes -1, so none of the dispatch branches below run on
            // this call. The move to intro1P with step 2 ends in the Intro1 trigger, and
            // AnimIntro1Exit then starts action 5.
            if (HpLessThan(0.5f))
            {
                PersistentSingleton<SoundManager>.Instance.PlayBGM("Clinic1");
                currentState = 1;
                ActionMoveTowardsV2(intro1P.position, Action.jump, intro1P.position, 2, Action.intro1);
                actionSelect = -1;
            }
            else if (HpLessThan(0.75f) && !action3Spell)
            {
                actionSelect = 3;
                action3Spell = true;
            }
            else if (DistanceAbsX(AlertTarget.transform.position) < 8 && Random.Range(0, 3) < 1)
            {
                // Within 8 units horizontally there is a 1 in 3 chance of the grab spell, since
                // Random.Range(0, 3) returns 0, 1 or 2.
                actionSelect = 2;
            }
            else if (aORma)
            {
                actionSelect = 0;
                aORma = !aORma;
            }
            else
            {
                actionSelect = 1;
                aORma = !aORma;
            }
        }
        else if (currentState == 1)
        {
            // Phase two runs 5, 6, 7, 4 and then 5 again. Any other value, including the -1 left
            // by the phase change, restarts the cycle at 5. The 20% check comes first so that
            // action 8 can break into the cycle once.
            if (HpLessThan(0.2f) && !action8Spell)
            {
                action8Spell = true;
                action8slam = false;
                actionSelect = 8;
            }
            else if (actionSelect == 5)
            {
                actionSelect = 6;
            }
            else if (actionSelect == 6)
            {
                actionSelect = 7;
            }
            else if (actionSelect == 7)
            {
                actionSelect = 4;
            }
            else
            {
                actionSelect = 5;
            }
        }

        if (actionSelect == 0)
        {
            // Actions 0 and 7 strike at once within 2 units. Otherwise they approach the player
            // and UpdateAction attacks on arrival, with step 0 or 1 marking which action started
            // the approach.
            if (DistanceAbsX(AlertTarget.transform.position) < 2)
            {
                LookAtTarget(AlertTarget);
                SetTriggerAttack();
            }
            else
            {
                ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.move, Target.alertTarget, 0, Target.self, 0, 0, Action.attack);
            }
        }
        else if (actionSelect == 1)
        {
            LookAtTarget(AlertTarget);
            SetTriggerMoveAttack();
        }
        else if (actionSelect == 2)
        {
            LookAtTarget(AlertTarget);
            animator.SetTrigger("Spell_2");
        }
        else if (actionSelect == 3)
        {
            ActionMoveTowardsV2(intro1P.position, Action.jump, intro1P.position, 0, Action.intro1);
        }
        else if (actionSelect == 4)
        {
            // Actions 4, 5 and 6 share the Move1 trigger; AnimMove1 and AnimMove2 tell them apart
            // by actionSelect.
            SetTriggerMove1();
        }
        else if (actionSelect == 5)
        {
            SetTriggerMove1();
        }
        else if (actionSelect == 6)
        {
            SetTriggerMove1();
        }
        else if (actionSelect == 7)
        {
            if (DistanceAbsX(AlertTarget.transform.position) < 2)
            {
                LookAtTarget(AlertTarget);
                SetTriggerAttack();
            }
            else
            {
                ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.move, Target.alertTarget, 0, Target.self, 0, 1, Action.attack);
            }
        }
        else if (actionSelect == 8)
        {
            action8slam = false;
            SetTriggerMove1();
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.attack)
        {
            if (actionStep == 0)
            {
                if (DashTowardsPlayer(-1, 1))
                {
                    currentAction = Action.none;
                    SetTriggerAttack();
                }
            }
            else if (actionStep == 1)
            {
                if (DashTowardsPlayer(-1, 1))
                {
                    currentAction = Action.none;
                    SetTriggerAttack();
                }
            }
        }
        else if (currentAction == Action.spell)
        {
            if (actionStep == 0)
            {
                if (DashTowardsPlayer(-1, 2))
                {
                    currentAction = Action.none;
                    SetTriggerSpell_1();
                }
            }
        }
        else if (currentAction == Action.intro1)
        {
            if (actionStep == 0)
            {
                // Step 0 ends action 3's jump to intro1P. Step 1 ends every drop from above and
                // leads to the ground shot. Step 2 ends the phase change.
                if (StraightTowardsV2(actionPoint, 1f, 0))
                {
                    currentAction = Action.none;
                    animator.SetTrigger("Action3");
                }
            }
            else if (actionStep == 1)
            {
                if (StraightTowardsV2(actionPoint, 2f, 0))
                {
                    currentAction = Action.none;
                    SetTriggerGround();
                }
            }
            else if (actionStep == 2)
            {
                if (StraightTowardsV2(actionPoint, 2f, 0))
                {
                    currentAction = Action.none;
                    SetTriggerIntro1();
                    PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAction[1]);
                    SetFloatState(1);
                }
            }
        }
        else if (currentAction == Action.jumpAttack)
        {
            if (actionStep == 0)
            {
                // Each round of action 5 ends here once DashTowardsPlayer reports arrival. The
                // FlyFire animation then calls AnimFlyFire and AnimFlyFireExit.
                if (DashTowardsPlayer(0, 1))
                {
                    currentAction = Action.none;
                    animator.SetTrigger("FlyFire");
                }
            }
        }
        else if (currentAction == Action.moveAttack)
        {
            if (actionStep == 0)
            {
                // After the dash, the shadow is hidden and the boss jumps 4 units up at the player's x;
                // step 1 of intro1 then drops 4 units back down.
                if (DashTowardsPlayer(0, 2))
                {
                    aILexnolShadow.Ctrl(false);
                    SetTriggerJump2();
                    ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.alertTarget, 0, Target.self, 4, 1, Action.moveAttack);
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint, 1))
                {
                    SetTriggerJump1();
                    ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -4, 1, Action.intro1);
                }
            }
        }
    }

    /// <summary>
    /// First half of a teleport, called from the Move1 animation event. It places the boss for the
    /// current action and, in every case except action 4, goes straight on to Move2.
    /// </summary>
    private void AnimMove1()
    {
        if (actionSelect == 3 || actionSelect == 5)
        {
            // Keeps the current height but takes the player's x, so the drop in AnimMove2 lands on
            // the player.
            transform.position = new Vector2(AlertTarget.transform.position.x, transform.position.y);
            SetTriggerMove2();
        }
        else if (actionSelect == 4)
        {
            transform.position = outP.position;
            animator.SetTrigger("Line");
        }
        else if (actionSelect == 6)
        {
            action6Left = Random.Range(0, 2) == 0;
            if (action6Left)
            {
                transform.position = action6Transform[0].position;
                aILexnolShadow.transform.position = action6Transform[1].position;
            }
            else
            {
                transform.position = action6Transform[1].position;
                aILexnolShadow.transform.position = action6Transform[0].position;
            }
            SetTriggerMove2();
        }
        else if (actionSelect == 8)
        {
            if (!action8slam)
            {
                transform.position = intro1P.position;
            }
            SetTriggerMove2();
        }
    }

    /// <summary>
    /// Second half of a teleport, which starts the action's attack. Drops from a height use an
    /// offset of -8 from the boss to undo the +8 it was placed at. Each drop ends in intro1 step 1
    /// and the ground shot.
    /// </summary>
    private void AnimMove2()
    {
        if (actionSelect == 3)
        {
            SetTriggerJump1();
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -8, 1, Action.intro1);
        }
        else if (actionSelect == 4)
        {
            transform.position = new Vector2(AlertTarget.transform.position.x, initPosition.y + 8);
            SetTriggerJump1();
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -8, 1, Action.intro1);
        }
        else if (actionSelect == 5)
        {
            action5Time = 0;
            transform.position = new Vector2(AlertTarget.transform.position.x, initPosition.y + 8);
            SetTriggerFly();
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.alertTarget, 0, Target.self, 0, 0, Action.jumpAttack);
        }
        else if (actionSelect == 6)
        {
            // The boss dashes at the player from one side while the shadow, placed on the opposite
            // side, starts its own dash.
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.dash, Target.alertTarget, 1, Target.self, 0, 0, Action.moveAttack);
            aILexnolShadow.Ctrl(true);
        }
        else if (actionSelect == 8)
        {
            if (!action8slam)
            {
                SetTriggerJumpAttack();
            }
            else
            {
                transform.position = new Vector2(AlertTarget.transform.position.x, initPosition.y + 8);
                SetTriggerJump1();
                ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -8, 1, Action.intro1);
            }
        }
    }

    private void AnimGround()
    {
        gunnerGround.Fire(true);
    }

    private void AnimAttackSE()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAction[4]);
    }

    private void AnimMoveAttackFire(int i)
    {
        // Events with i of 0 or 1 use the first gunner, and any higher i uses the second.
        if (i < 2)
        {
            gunnerMoveAttack[0].Fire(isFacingRight, AlertTarget.transform);
        }
        else
        {
            gunnerMoveAttack[1].Fire(isFacingRight, AlertTarget.transform);
        }
    }

    private void AnimSpell_2()
    {
        // If the boss faces the player and is more than 2 units away, it first moves toward a
        // point offset 5 from itself and dashes before casting. Otherwise it casts at once.
        if (IsFacingV2(AlertTarget.transform.position))
        {
            if (DistanceAbsX(AlertTarget.transform.position) < 2)
            {
                SetTriggerSpell_1();
            }
            else
            {
                ActionMoveTowardsTargetOffsetBoss(Target.none, Action.move, Target.self, 5, Target.self, 0, 0, Action.spell);
            }
        }
        else
        {
            SetTriggerSpell_1();
        }
    }

    private void AnimSpellCatch()
    {
        // The catch flag is cleared either way, so each cast tests only what was caught during
        // that cast.
        if (damagerSpellCatch.GetCatch())
        {
            SetTriggerSpell();
        }
        damagerSpellCatch.SetCatch(false);
    }

    private void AnimSpellHeal()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAction[3]);
        Heal(10);
    }

    private void AnimSpellThrow()
    {
        // The knockback sign is opposite to the facing: -5 when facing right, 5 when facing left.
        damagerSpellThrow.knockback.x = (isFacingRight ? -5 : 5);
    }

    private void AnimAction3(int i)
    {
        if (i == 8)
        {
            SetTriggerMove1();
        }
        else
        {
            PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAction[2]);
            // Each event drops two axes mirrored about x = 12.5: i = 2 puts them at x 8 and 17,
            // and i = 0 at 0 and 25. The event with i = 8 ends the volley and starts the teleport
            // instead.
            gunnerAction3Axe.transform.position = new Vector2(i * 4, 1);
            gunnerAction3Axe.Fire(true);

            gunnerAction3Axe.transform.position = new Vector2(25 - i * 4, 1);
            gunnerAction3Axe.Fire(true);
        }
    }

    private void AnimIntro1Exit()
    {
        // Hands phase two its first action directly, so the next pass of AutoDecision's cycle
        // picks 6.
        actionSelect = 5;
        SetTriggerMove2();
    }

    private void AnimAttackCatch()
    {
        if (damagerAttackCatch.GetCatch())
        {
            SetTriggerAttack1();
        }
        damagerAttackCatch.SetCatch(false);
    }

    private void AnimAttackKnock()
    {
        // Unlike the spell throw, this knockback follows the facing: 10 when facing right, -10
        // when facing left.
        action7damagerAir.knockback.x = (isFacingRight ? 10 : -10);
    }

    private void AnimInstantiateLineG()
    {
        Instantiate(lineGroup[Random.Range(0, lineGroup.Length)]);
    }

    private void AnimLineExit()
    {
        SetTriggerMove2();
    }

    private void AnimFlyFire()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAction[5]);
        gunnerFly.Fire(isFacingRight);
    }

    private void AnimFlyFireExit()
    {
        action5Time++;
        // Four rounds: after the fourth exit the boss drops 8 units, and otherwise it flies toward
        // the player again.
        if (action5Time == 4)
        {
            SetTriggerJump1();
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -8, 1, Action.intro1);
        }
        else
        {
            SetTriggerFly();
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.alertTarget, 0, Target.self, 0, 0, Action.jumpAttack);
        }
    }

    private void AnimAction7Heal()
    {
        Vector2 v2 = AlertTarget.transform.position;
        // Heals 80 only when the player is in front and within 1.5 units as measured by
        // DistanceAbsXY.
        if (IsFacingV2(v2) && DistanceAbsXY(v2) < 1.5)
        {
            Heal(80);
        }
    }

    private void AnimJumpAttackFire()
    {
        gunnerAction8.Fire(isFacingRight, AlertTarget.transform);
    }

    private void AnimJumpAttackExit()
    {
        // Marks the slam half, so the following Move1 and Move2 pair drops onto the player instead
        // of repeating the jump attack.
        action8slam = true;
        SetTriggerMove1();
    }

    public override void Deathrattle()
    {
        // Keeps x and returns the boss to its starting height, which matters if it dies while
        // raised by 4 or 8.
        transform.position = new Vector2(transform.position.x, initPosition.y);
    }
}
