/// <summary>
/// Boss that chooses an action from the horizontal distance to the alert target.
/// </summary>
public class AINeedleMan : AI
{
    public int selectAction;
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        GetShootComponent();
    }

    /// <summary>
    /// Does nothing while asleep or while DecAction is false, so a new decision cannot cut into a
    /// running action.
    /// </summary>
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

        // Distance bands are 0–3 for attack, 3–7 for a jump attack and 7–11 for a double jump.
        // Anything else, including exactly 3, 7 or 11, picks action 1.
        float alertXDifference = DistanceAbsX(AlertTarget.transform.position);
        if (alertXDifference < 3 && selectAction != 0)
        {
            selectAction = 0;
        }
        else if (alertXDifference > 3 && alertXDifference < 7 && selectAction != 2)
        {
            selectAction = 2;
        }
        else if (alertXDifference > 7 && alertXDifference < 11 && selectAction != 3)
        {
            selectAction = 3;
        }
        else
        {
            selectAction = 1;
        }
        
        if (selectAction == 0)
        {
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
        }
        else if (selectAction == 1)
        {
            // The hop goes 2 units forward and 5 up. The matching step 1 in UpdateAction goes 2
            // forward again and 5 back down, so the boss lands at the height it started from.
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 2, Target.self, 5, 0, Action.jump);
        }
        else if (selectAction == 2)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 0, Target.self, 4, 0, Action.jumpAttack);
        }
        else if (selectAction == 3)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 0, Target.self, 8, 0, Action.jumpJump);
        }
    }

    /// <summary>
    /// Every jump action has two steps: step 0 hops up and step 1 drops back down, then the boss
    /// returns to idle.
    /// </summary>
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (currentAction == Action.jump)
            {
                if (actionStep == 0)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        // Action.none as the trigger sets no new animation trigger for the second
                        // hop.
                        ActionMoveTowardsTargetOffsetBoss(Target.none, Action.none, Target.self, 2, Target.self, -5, 1, Action.jump);
                    }
                }
                else if (actionStep == 1)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        ActionToIdle();
                    }
                }
            }
        }
        else if (currentAction == Action.jumpAttack)
        {
            if (currentAction == Action.jumpAttack)
            {
                if (actionStep == 0)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        // The out-hop of 4 units straight up is mirrored by -4 here. Keep these
                        // values paired.
                        ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpAttack, Target.self, 0, Target.self, -4, 1, Action.jumpAttack);
                    }
                }
                else if (actionStep == 1)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        ActionToIdle();
                    }
                }
            }
        }
        else if (currentAction == Action.jumpJump)
        {
            if (currentAction == Action.jumpJump)
            {
                if (actionStep == 0)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        // The drop of 8 back down plays the jumpAttack trigger; the action stays
                        // jumpJump for step 1.
                        ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpAttack, Target.self, 0, Target.self, -8, 1, Action.jumpJump);
                    }
                }
                else if (actionStep == 1)
                {
                    if (JumpTowardsV2(actionPoint, 1))
                    {
                        ActionToIdle();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Animation event: the shot leaves at a set frame of the jump-attack clip and aims at the
    /// alert target.
    /// </summary>
    void AnimJumpAttack()
    {
        Shoot(0, AlertTarget);
    }
}
