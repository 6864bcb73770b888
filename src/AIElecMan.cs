/*
 * Boss that, when awake and allowed to decide, starts a move toward the alert target at a random
 * horizontal offset. On arrival it either runs two jump steps and then idles, when the target
 * stands higher than its start, or it stops and attacks. AnimAttack fires shot slot 0.
 */
using UnityEngine;
public class AIElecMan : AI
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
        // Integer Random.Range excludes its upper bound, so the offset is 3, 4 or 5.
        int _randomDisX = Random.Range(3, 6);
        ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.move, Target.alertTarget, _randomDisX, Target.self, 0f, 0, Action.moveAttack);
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.moveAttack)
        {
            if (actionStep == 0)
            {
                if (StraightTowardsV2(actionPoint))
                {
                    // Only a target more than 1.5 units above the start height leads to the jump;
                    // otherwise currentAction becomes none and LookAtAttack takes over.
                    if (AlertTarget.transform.position.y > initPosition.y + 1.5f)
                    {
                        ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 0, Target.self, 3, 1, Action.moveAttack);
                    }
                    else
                    {
                        currentAction = Action.none;
                        LookAtAttack();
                    }
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jumpAttack, Target.self, 0, Target.self, -3, 2, Action.moveAttack);
                }
            }
            else if (actionStep == 2)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    ActionToIdle();
                }
            }
        }
    }
    private void AnimAttack()
    {
        Shoot(0);
    }
}
