/// <summary>
/// Walks its patrol, passing true to Patrol, while on camera and stops when off camera.
/// </summary>
public class AIPatrolWhirligig : AIPatrol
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
