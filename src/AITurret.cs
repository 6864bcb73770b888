/*
 * A stationary gun that, while awake, allowed to decide and in camera, can turn to its alert
 * target. It sets its shoot trigger each time the attack timer reaches zero.
 */
using UnityEngine;

public class AITurret : AI
{
    [Header("AITurret")]
    public bool LookAtPlayer = true;

    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
        SetAttackTimerNum(1);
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

        if (!InCamera())
        {
            return;
        }

        if (LookAtPlayer)
        {
            LookAtTarget(AlertTarget);
        }
        if (attackTimer[0] == 0)
        {
            attackTimer[0] = attackSpeed[0];
            SetTriggerShoot();
        }
    }

    /// <summary>
    /// Fires Shoot slot 0 aimed at AlertTarget; nothing in this class calls it.
    /// </summary>
    public void Shoot0()
    {
        Shoot(0, AlertTarget);
    }
}
