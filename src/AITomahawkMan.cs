/*
 * A boss that cycles through three moves in a fixed order, chosen by two flags: a move attack,
 * then an attack, then a two-leg jump. Each decision it first turns to face its alert target. The
 * jump goes 4 along x and 4 up, then 4 along x and 4 down, and plays a boss sound on landing.
 * AnimAttack fires Shoot slot 0, and AnimMoveAttack fires slots 1 to 3 together.
 */
using UnityEngine;

public class AITomahawkMan : AI
{
    [Header("AITomahawkMan"), SerializeField]
    AudioClip[] bossSE;
    int selectAction;
    bool selectJump, selectBullet;
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        GetShootComponent();
    }

    public override void AutoDecision()
    {
        if (sleep)
        {
            return;
        }
        if (!DecAction)
        {
            return;
        }

        // Trace from both flags false: action 2, then 1, then 0, then back to 2.
        if (selectJump)
        {
            selectJump = !selectJump;
            selectAction = 0;
        }
        else if (selectBullet)
        {
            selectJump = !selectJump;
            selectBullet = !selectBullet;
            selectAction = 1;
        }
        else
        {
            selectBullet = !selectBullet;
            selectAction = 2;
        }

        LookAtTarget(AlertTarget);
        if (selectAction == 0)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 4, Target.self, 4, 0, Action.jump);
        }
        else if (selectAction == 1)
        {
            SetTriggerAttack();
        }
        else if (selectAction == 2)
        {
            SetTriggerMoveAttack();
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint, 1))
                {
                    // The landing leg mirrors the 4 up, so the boss comes down at its start
                    // height, 8 units along x in all.
                    ActionMoveTowardsTargetOffsetBoss(Target.none, Action.none, Target.self, 4, Target.self, -4, 1, Action.jump);
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint, 1))
                {
                    // bossSE needs at least one clip here; the sound plays once, when step 1
                    // lands.
                    Singleton<SoundManager>.Instance.PlayBossSE(bossSE[0]);
                    ActionToIdle();
                }
            }
        }
    }

    void AnimAttack()
    {
        Shoot(0, null);
    }

    void AnimMoveAttack()
    {
        Shoot(1, null);
        Shoot(2, null);
        Shoot(3, null);
    }
}
