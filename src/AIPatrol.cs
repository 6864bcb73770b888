/*
 * A base for enemies that pace back and forth. v2 holds the current waypoint and starts at the
 * spawn point. Each time v2 is reached, the next waypoint is set PatrolV2 away from the current
 * position, with the sign alternating so the enemy shuttles between two points.
 */
using UnityEngine;

public class AIPatrol : AI
{
    protected bool moveToA = true;
    [Header("AIPatrol")]
    public Vector2 PatrolV2;
    public Vector2 FacingV2;
    protected Vector2 v2;

    protected bool moving;

    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        v2 = initPosition;
    }
    
    /// <summary>
    /// Because v2 starts equal to initPosition, the first call arrives at once and sets the first
    /// real waypoint. In the FacingV2 nudge only x flips with facing; y is added as is.
    /// </summary>
    protected void Patrol(bool turn)
    {
        LinearTowardsV2(v2, 1);
        if (DistanceAbsXY(v2) == 0)
        {
            int a = moveToA ? 1 : -1;
            v2 = new Vector2(transform.position.x + a * PatrolV2.x, transform.position.y + a * PatrolV2.y);
            if (FacingV2.x != 0 || FacingV2.y != 0)
            {
                int b = isFacingRight ? 1 : -1;
                v2 = new Vector2(transform.position.x + a * PatrolV2.x + b * FacingV2.x, transform.position.y + a * PatrolV2.y + FacingV2.y);
            }
            if (turn)
            {
                LookAtVector2(v2);
            }
            moveToA = !moveToA;
        }
    }
}
