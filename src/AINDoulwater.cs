/// <summary>
/// Bobs without end. Its first target is the start position, and each arrival sets a new point at
/// offsets 5 and ±4 from itself, with the sign flipping every time.
/// </summary>
public class AINDoulwater : AI
{
    private bool upDown;
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        actionPoint = initPosition;
    }
    public override void UpdateAction()
    {
        if (JumpTowardsV2(actionPoint))
        {
            if (upDown)
            {
                SetActionPointBoss(Target.self, 5, Target.self, -4);
            }
            else
            {
                SetActionPointBoss(Target.self, 5, Target.self, 4);
            }
            upDown = !upDown;
        }
    }
}
