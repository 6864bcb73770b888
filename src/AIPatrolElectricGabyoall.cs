/// <summary>
/// Retriggers its move animation and patrols while on camera, passing false to Patrol, and halts
/// off camera.
/// </summary>
public class AIPatrolElectricGabyoall : AIPatrol
{
    public override void AutoDecision()
    {
        if (InCamera())
        {
            SetTriggerMove();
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
            Patrol(false);
        }
    }
}
