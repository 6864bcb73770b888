/*
 * Ambusher with a horizontal window fixed in Awake from its spawn x. While on camera, when the
 * alert target's x lies inside the window, it rises 3 units, then slides to the target's x clamped
 * into the window. It then drops 3 units and idles, with each leg starting when StraightTowardsV2
 * reports arrival.
 */
using UnityEngine;
public class AIPatrolSasoreenu : AI
{
    public int PatrolLeft;
    public int PatrolRight;
    private float pL, pR;
    public override void Awake()
    {
        base.Awake();
        // For example, spawn x 10 with PatrolLeft 4 and PatrolRight 6 gives a window from 6 to 16.
        pL = transform.position.x - PatrolLeft;
        pR = transform.position.x + PatrolRight;
    }
    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        if (!InCamera())
        {
            return;
        }
        float _targetPosX = AlertTarget.transform.position.x;
        if (_targetPosX < pL)
        {
            return;
        }
        if (_targetPosX > pR)
        {
            return;
        }
        Vector2 _v2 = new Vector2(transform.position.x, transform.position.y + 3);
        ActionMoveTowardsV2(_v2, Action.attack, _v2, 0, Action.moveAttack);
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.moveAttack)
        {
            if (actionStep == 0)
            {
                if (StraightTowardsV2(actionPoint))
                {
                    // The target x is read after the rise, so a target that has moved to x 20 in
                    // the meantime sends the slide to 16.
                    float _clampPosX = Mathf.Clamp(AlertTarget.transform.position.x, pL, pR);
                    Vector2 _v2 = new Vector2(_clampPosX, transform.position.y);
                    ActionMoveTowardsV2(_v2, Action.move, _v2, 1, Action.moveAttack);
                }
            }
            else if (actionStep == 1)
            {
                if (StraightTowardsV2(actionPoint))
                {
                    Vector2 _v2 = new Vector2(transform.position.x, transform.position.y - 3);
                    ActionMoveTowardsV2(_v2, Action.attack, _v2, 2, Action.moveAttack);
                }
            }
            else if (actionStep == 2)
            {
                if (StraightTowardsV2(actionPoint))
                {
                    ActionToIdle();
                }
            }
        }
    }
}
