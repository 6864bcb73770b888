/*
 * Boss that jumps between attacks. A jump decision sets selectAction for the next decision, which
 * triggers that attack and resets selectAction to -1, and preAttack flips on each jump so the
 * attacks alternate. Traced from the default 0, the decisions run attack, jump, attack, jump, move
 * attack, jump, attack, and so on. AnimAttack and AnimMoveAttack face the target and fire slots 0
 * and 1.
 */
using UnityEngine;
public class AISparkMan : AI
{
    /// <summary>
    /// Public, so an inspector value changes the first decision; 0 makes it an attack.
    /// </summary>
    public int selectAction = 0;
    private bool preAttack;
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
        if (selectAction == 0)
        {
            selectAction = -1;
            SetTriggerAttack();
            return;
        }
        else if (selectAction == 1)
        {
            selectAction = -1;
            SetTriggerMoveAttack();
            return;
        }
        else if (preAttack)
        {
            selectAction = 1;
        }
        else
        {
            selectAction = 0;
        }
        preAttack = !preAttack;
        ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 3, Target.self, 5, 0, Action.jump);
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    // The landing step reverses the jump's offset of 5.
                    ActionMoveTowardsTargetOffsetBoss(Target.none, Action.none, Target.self, 3, Target.self, -5, 1, Action.jump);
                }
            }
            else if (actionStep == 1)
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
        LookAtTarget(AlertTarget);
        Shoot(0, AlertTarget);
    }
    private void AnimMoveAttack()
    {
        LookAtTarget(AlertTarget);
        Shoot(1, AlertTarget);
    }
}
