/// <summary>
/// A patrolling enemy that moves between its waypoints only while on camera, turning to face each
/// new one.
/// </summary>
public class AIPatrolSpider : AIPatrol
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
        if (moving)
        {
            Patrol(true);
        }
    }
}
