/*
 * Enemy that, while on camera, keeps facing the alert target. Whenever its single attack timer is
 * zero it either shoots, or, if the target is more than 1 unit higher, hops 4 units up and back
 * down before idling. AnimShoot fires slot 0 at the alert target.
 */
using UnityEngine;
public class AISniperJoe : AI
{
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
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
        LookAtTarget(AlertTarget);
        if (attackTimer[0] == 0)
        {
            attackTimer[0] = attackSpeed[0];
            // The timer is reloaded before the choice is made, so a hop spends the same cooldown
            // as a shot.
            if (AlertTarget.transform.position.y > transform.position.y + 1)
            {
                Vector2 _v2 = new Vector2(transform.position.x, transform.position.y + 4);
                ActionMoveTowardsV2(_v2, Action.jump, _v2, 0, Action.jump);
            }
            else
            {
                SetTriggerAttack();
            }
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    // The landing point is measured from where the hop peaked.
                    Vector2 _v2 = new Vector2(transform.position.x, transform.position.y - 4);
                    ActionMoveTowardsV2(_v2, Action.none, _v2, 1, Action.jump);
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
    private void AnimShoot()
    {
        Shoot(0, AlertTarget);
    }
}
