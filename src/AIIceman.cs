/*
 * Boss that alternates between a two-leg jump attack and a move at offset 5, both guided by the
 * alert target, and idles after each. The jump attack's second leg reverses the first leg's offset
 * of 4, and both legs pass 0.6 to StraightTowardsV2. AnimAttack turns to the alert target and
 * shoots slot 0 at it.
 */
using UnityEngine;
public class AIIceman : AI
{
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
        SetInitPosition();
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
        // actionSelect flips between 0 and 1 on each decision, so jump attacks and moves
        // alternate.
        if (actionSelect == 0)
        {
            actionSelect = 1;
        }
        else
        {
            actionSelect = 0;
        }
        if (actionSelect == 0)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jumpAttack, Target.self, 0, Target.self, 4, 0, Action.jumpAttack);
        }
        else
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.move, Target.self, 5, Target.self, 0, 0, Action.move);
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            if (StraightTowardsV2(actionPoint))
            {
                ActionToIdle();
            }
        }
        else if (currentAction == Action.jumpAttack)
        {
            if (actionStep == 0)
            {
                if (StraightTowardsV2(actionPoint, 0.6f))
                {
                    // The second leg starts only once the first has reached its point, using
                    // Action.none and step 1.
                    ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 0, Target.self, -4, 1, Action.jumpAttack);
                }
            }
            else if (actionStep == 1)
            {
                if (StraightTowardsV2(actionPoint, 0.6f))
                {
                    ActionToIdle();
                }
            }
        }
    }
    private void AnimAttack()
    {
        LookAtTarget(AlertTarget);
        Shoot(0, AlertTarget);
    }
}
