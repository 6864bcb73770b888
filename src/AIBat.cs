/*
 * A bat enemy that, while not asleep, swoops at its alert target when the target is below it and
 * close. After reaching the target it climbs to a point 4 units above where they met, then dives
 * again. AutoDecision only raises moveToPlayer. UpdateAction then runs three phases in priority
 * order each frame: fly home, climb overhead, chase. Straying more than 12 units from the start
 * sends the bat home, where it idles.
 */
using UnityEngine;

public class AIBat : AI
{
    bool moveToInitPosition;
    bool moveToPlayer;
    bool moveToOverhead;
    Vector2 OverheadPosition;
    
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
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

        // Example: bat at (0,5) and target at (3,0) give |dx| 3 < 4, |dy| 5 < 6 and the bat above,
        // so the swoop starts.
        if (DistanceAbsX(AlertTarget.transform.position) < 4 && DistanceAbsY(AlertTarget.transform.position) < 6 && transform.position.y > AlertTarget.transform.position.y)
        {
            SetTriggerMove();
            moveToPlayer = true;
        }
    }

    public override void UpdateAction()
    {
        if (moveToInitPosition)
        {
            if (DistanceAbsXY(initPosition) == 0)
            {
                moveToInitPosition = false;
                SetTriggerIdle();
            }
            else
            {
                LinearTowardsV2(initPosition, 1);
            }
            return;
        }
        
        // Reaching the overhead point hands control back to the chase, so dive and climb repeat
        // until the leash check sends the bat home.
        if (moveToOverhead)
        {
            if (DistanceAbsXY(OverheadPosition) == 0)
            {
                moveToOverhead = false;
                moveToPlayer = true;
            }
            else
            {
                LinearTowardsV2(OverheadPosition, 1);
            }
            return;
        }

        if (moveToPlayer)
        {
            // The leash is measured from initPosition, not from the target, so a fleeing target
            // draws the bat at most about 12 units from its start.
            if (DistanceAbsXY(initPosition) > 12)
            {
                moveToInitPosition = true;
                moveToPlayer = false;
            }
            else if (DistanceAbsXY(AlertTarget.transform.position) < 0.5f)
            {
                OverheadPosition = new Vector2(AlertTarget.transform.position.x, AlertTarget.transform.position.y + 4.0f);
                moveToOverhead = true;
                moveToPlayer = false;
            }
            else
            {
                LinearTowardsV2(AlertTarget.transform.position, 1);
            }
        }
    }
}
