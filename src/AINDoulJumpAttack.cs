/*
 * Each decision starts a jump to 10 units above the current position. When it lands there, a
 * second step jumps 10 units back down with Action.attack, and arriving sets currentAction to none
 * rather than idling.
 */
using UnityEngine;
public class AINDoulJumpAttack : AI
{
    public override void AutoDecision()
    {
        Vector2 v2 = new Vector2(transform.position.x, transform.position.y + 10);
        ActionMoveTowardsV2(v2, Action.jump, v2, 0, Action.jump);
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    // The drop target is measured from where the first jump ended.
                    Vector2 v2 = new Vector2(transform.position.x, transform.position.y - 10);
                    ActionMoveTowardsV2(v2, Action.attack, v2, 1, Action.jump);
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    currentAction = Action.none;
                }
            }
        }
    }
}
