/// <summary>
/// An enemy that shoots at its alert target whenever its attack timer reads zero while in camera.
/// When the target is within 10 units on x, it also walks two legs: 4 units back along x, then 6
/// forward, with PatrolLeft and PatrolRight passed as limits. After the second leg it returns to
/// idle.
/// </summary>
public class AIDachone : AI
{
    public int PatrolLeft;
    public int PatrolRight;
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
        SetInitPosition();
        SetAttackTimerNum(1);
    }

    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        if (!InCamera())
        {
            return;
        }

        if (DistanceAbsX(AlertTarget.transform.position) < 10)
        {
            ActionMoveTowardsTargetOffsetLimit(Target.none, Action.move, Target.self, -4, Target.self, 0, 0, Action.move, PatrolLeft, PatrolRight);
        }
    }

    public override void UpdateAction()
    {
        // Firing does not depend on the move action, so the enemy can shoot mid-walk. Refilling
        // the timer first stops a repeat shot until the timer is back to zero.
        if (attackTimer[0] == 0 && InCamera())
        {
            attackTimer[0] = attackSpeed[0];
            LookAtTarget(AlertTarget);
            Shoot(0, null);
        }

        if (currentAction == Action.move)
        {
            if (actionStep == 0)
            {
                if (StraightTowardsV2(actionPoint, 1, 0))
                {
                    // Step 0 is done, so step 1 is queued: -4 then +6 leaves the enemy 2 units
                    // past where it began, if the limits allow.
                    ActionMoveTowardsTargetOffsetLimit(Target.none, Action.none, Target.self, 6, Target.self, 0, 1, AI.Action.move, PatrolLeft, PatrolRight);
                }
            }
            else if (actionStep == 1)
            {
                if (StraightTowardsV2(actionPoint, 1, 0))
                {
                    ActionToIdle();
                }
            }
        }
    }
}
