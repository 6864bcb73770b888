/// <summary>
/// Patrols, passing true to Patrol, only while on camera; off camera moving is cleared.
/// </summary>
public class AIPatrolLyric : AIPatrol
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
