/*
 * Runs a patrolling enemy that only moves and shoots while InCamera is true. UpdateAction patrols
 * and fires the shoot trigger each time timer 0 reaches zero. Shoot0, Shoot1 and Shoot2 each fire
 * one gun index at AlertTarget.
 */
using UnityEngine;

public class AIPatrolPostBox : AIPatrol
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
                // A single timer paces the shoot trigger rather than each gun.
                attackTimer[0] = attackSpeed[0];
                SetTriggerShoot();
            }
        }
    }

    void Shoot0()
    {
        Shoot(0, AlertTarget);
    }

    void Shoot1()
    {
        Shoot(1, AlertTarget);
    }

    void Shoot2()
    {
        Shoot(2, AlertTarget);
    }
}
