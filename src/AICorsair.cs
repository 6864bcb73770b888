/*
 * Runs an enemy that paces back and forth while firing three separately timed guns at AlertTarget.
 * Each decision targets a point 5 units from the current position, alternating the sign. While
 * moving, every gun whose timer is zero fires and refills from its own attackSpeed entry, until
 * actionPoint is reached and it goes idle.
 */
using UnityEngine;

public class AICorsair : AI
{
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        GetShootComponent();
        // Sets up three timers, one for each gun index 0–2 used in UpdateAction.
        SetAttackTimerNum(3);
    }

    public override void AutoDecision()
    {
        // An asleep enemy makes no decisions, even when DecAction allows one.
        if (sleep) return;

        if (!DecAction) return;

        if (actionSelect == 0)
        {
            actionSelect = 1;
            ActionMoveTowardsTargetOffsetBoss(Target.none, Action.move, Target.self, -5, Target.self, 0, 0, Action.move);
        }
        else
        {
            actionSelect = 0;
            ActionMoveTowardsTargetOffsetBoss(Target.none, Action.move, Target.self, 5, Target.self, 0, 0, Action.move);
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            // Each timer refills from its own attackSpeed slot, so the three guns keep separate
            // rhythms.
            if (attackTimer[0] == 0)
            {
                attackTimer[0] = attackSpeed[0];
                Shoot(0, AlertTarget);
            }
            if (attackTimer[1] == 0)
            {
                attackTimer[1] = attackSpeed[1];
                Shoot(1, AlertTarget);
            }
            if (attackTimer[2] == 0)
            {
                attackTimer[2] = attackSpeed[2];
                Shoot(2, AlertTarget);
            }
            if (StraightTowardsV2(actionPoint, 1,0))
            {
                ActionToIdle();
            }
        }
    }
}
