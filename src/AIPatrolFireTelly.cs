/*
 * Patroller that moves only while on camera and, while moving, triggers a shot whenever its single
 * attack timer is zero; Shoot0 fires slot 0 at the alert target.
 */
using UnityEngine;
public class AIPatrolFireTelly : AIPatrol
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
            moving = true;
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
            if (attackTimer[0] == 0)
            {
                attackTimer[0] = attackSpeed[0];
                SetTriggerShoot();
            }
        }
    }
    private void Shoot0()
    {
        Shoot(0, AlertTarget);
    }
}
