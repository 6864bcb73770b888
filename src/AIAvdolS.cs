/*
 * Runs a boss that switches between two actions at each decision and carries out multi-step jump
 * moves. AutoDecision runs only when DecAction is true. It toggles actionSelect between 0 and 1
 * and starts the matching action. UpdateAction then advances the current action through
 * actionStep: each step waits for its jump or straight move to report arrival before starting the
 * next point or rolling. Both jump actions end in a roll after their second step.
 */
using UnityEngine;

public class AIAvdolS : AI
{
    [Header("Avdol")]
    public GunnerVelocity fireBall;

    public override void AutoDecision()
    {
        // While DecAction is false no new action is picked, so the running action keeps going.
        if (!DecAction) return;

        // Toggles the choice: 0 becomes 1, 1 becomes 0, and any other value resets to 0.
        if (actionSelect == 0)
        {
            actionSelect = 1;
        }
        else if (actionSelect == 1)
        {
            actionSelect = 0;
        }
        else
        {
            actionSelect = 0;
        }

        if (actionSelect == 0)
        {
            // Choice 0 calls LookAtAttack, while choice 1 first faces AlertTarget and then
            // triggers the move attack.
            LookAtAttack();
        }
        else if (actionSelect == 1)
        {
            LookAtTarget(AlertTarget);
            SetTriggerMoveAttack();
        }
        else if (actionSelect == 2)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 2, Target.self, 5, 0,Action.jumpAttack);
        }
        else if (actionSelect == 3)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, -1, Target.self, 4, 0, Action.jumpJump);
        }
        else if (actionSelect == 4)
        {
            SetTriggerSpell();
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.jumpAttack)
        {
            if (actionStep == 0)
            {
                // The landing point for step two is picked only once JumpTowardsV2 reports that
                // the jump to actionPoint is done.
                if (JumpTowardsV2(actionPoint, 1))
                {
                    if (IsFacingV2(AlertTarget.transform.position))
                    {
                        // Within 3 units of the target horizontally, the next point is offset from
                        // the boss itself rather than aimed at the target. For example, boss x 10
                        // and target x 12 give a gap of 2, so this self-relative branch runs.
                        if (Mathf.Abs(transform.position.x - AlertTarget.transform.position.x) < 3)
                        {
                            ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpAttack, Target.self, 5, Target.self, -5, 1, Action.jumpAttack);
                        }
                        else
                        {
                            ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpAttack, Target.alertTarget, 0, Target.self, -5, 1, Action.jumpAttack);
                        }
                    }
                    else
                    {
                        // When the boss is not facing the target, it uses the same self-relative
                        // offset as the close case.
                        ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpAttack, Target.self, 5, Target.self, -5, 1, Action.jumpAttack);
                    }
                }
            }
            else if (actionStep == 1)
            {
                // Step two moves straight to actionPoint and then rolls.
                if (StraightTowardsV2(actionPoint, 1, 0))
                {
                    ActionToRoll();
                }
            }
        }
        else if (currentAction == Action.jumpJump)
        {
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint, 1))
                {
                    // This chains a second jump, offset -3 and -4 from the boss's current
                    // position, passing 1 to match the actionStep == 1 branch.
                    ActionMoveTowardsTargetOffsetBoss(Target.none, Action.jumpJump, Target.self, -3, Target.self, -4, 1, Action.jumpJump);
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint, 1))
                {
                    ActionToRoll();
                }
            }
        }
    }
}
