/*
 * A flying enemy that, each time its attack timer is zero while on camera, records the alert
 * target's position and flies straight to that spot.
 */
using UnityEngine;

public class AIPukapelly : AI
{
    Vector2 moveV2;
    public override void Awake()
    {
        base.Awake();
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
            // Leaving camera clears the action, so UpdateAction stops moving the enemy.
            currentAction = Action.none;
            return;
        }
        if (attackTimer[0] == 0)
        {
            attackTimer[0] = attackSpeed[0];
            moveV2 = AlertTarget.transform.position;
            SetTriggerMove();
            currentAction = Action.move;
        }
        else
        {
            // A decision tick between attacks also clears the move, so a flight can end before it
            // reaches moveV2.
            currentAction = Action.none;
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            LinearTowardsV2(moveV2, 1);
            if (DistanceAbsXY(moveV2) == 0)
            {
                SetTriggerIdle();
            }
        }
    }
}
