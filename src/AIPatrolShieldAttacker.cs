/*
 * A patrolling enemy that moves only while on camera and sets a jump trigger at each waypoint. It
 * repeats the waypoint step inline instead of calling Patrol. Here both FacingV2 components flip
 * with facing, and turning happens through AnimTurnaround, not LookAtVector2.
 */
using UnityEngine;

public class AIPatrolShieldAttacker : AIPatrol
{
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
        if (!moving)
        {
            return;
        }
        
        LinearTowardsV2(v2, 1);
        if (DistanceAbsXY(v2) == 0)
        {
            // Example: with moveToA true and PatrolV2 (5,0), the next waypoint is 5 units right;
            // the one after that is 5 units left.
            SetTriggerJump();

            int a = moveToA ? 1 : -1;
            v2 = new Vector2(transform.position.x + a * PatrolV2.x, transform.position.y + a * PatrolV2.y);
            if (FacingV2.x != 0 || FacingV2.y != 0)
            {
                int b = isFacingRight ? 1 : -1;
                v2 = new Vector2(transform.position.x + a * PatrolV2.x + b * FacingV2.x, transform.position.y + a * PatrolV2.y + b * FacingV2.y);
            }
            moveToA = !moveToA;
        }
    }

    void AnimTurnaround()
    {
        isFacingRight = !isFacingRight;
        ResetDirection();
    }
}
