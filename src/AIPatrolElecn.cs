/*
 * Patroller that walks while on camera and fires at the alert target whenever its single attack
 * timer is zero, pausing the patrol for that decision. Off camera it stands still.
 */
using UnityEngine;
public class AIPatrolElecn : AIPatrol
{
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
        SetAttackTimerNum(1);
    }
    public override void AutoDecision()
    {
        if (InCamera())
        {
            // A ready timer is reloaded from attackSpeed[0], and the shot replaces movement until
            // the next decision.
            if (attackTimer[0] == 0)
            {
                moving = false;
                attackTimer[0] = attackSpeed[0];
                SetTriggerShoot();
            }
            else
            {
                moving = true;
            }
        }
        else
        {
            moving = false;
        }
    }
    public override void UpdateAction()
    {
        if (moving)
        {
            Patrol(true);
        }
    }
    private void AnimShoot0()
    {
        Shoot(0, AlertTarget);
    }
}
