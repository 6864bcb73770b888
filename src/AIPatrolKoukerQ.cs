/*
 * Patroller that moves while on camera. If Faller is set, it drops 30 units straight down at
 * multSpeed once the alert target is close below it, and destroys itself near the bottom.
 */
using UnityEngine;
public class AIPatrolKoukerQ : AIPatrol
{
    [Header("Falling")]
    public bool Faller;
    public float multSpeed;
    private bool isFalling;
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
        if (InCamera())
        {
            moving = true;
        }
        else
        {
            moving = false;
        }
        if (Faller)
        {
            if (DistanceAbsX(AlertTarget.transform.position) < 2)
            {
                // The target must be within 2 units horizontally and lower by under 10: a
                // difference of -4 passes, but -12 or +1 does not.
                if (AlertTarget.transform.position.y - transform.position.y < 0 && AlertTarget.transform.position.y - transform.position.y > -10)
                {
                    SetTriggerAttack();
                    v2 = new Vector2(transform.position.x, transform.position.y - 30);
                    isFalling = true;
                }
            }
        }
    }
    public override void UpdateAction()
    {
        if (isFalling)
        {
            LinearTowardsV2(v2, multSpeed);
            // The unit is destroyed within 1 unit of the drop point, and patrolling continues
            // alongside the fall while moving is true.
            if (DistanceAbsXY(v2) < 1)
            {
                isFalling = false;
                Destroy(gameObject);
            }
        }
        if (moving)
        {
            Patrol(true);
        }
    }
}
