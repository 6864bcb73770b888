/*
 * Moves a dashing double of the Lexnol boss. Ctrl(true) finds the player, turns on the dash hitbox
 * and sets a straight move toward a point offset 25 from itself, which UpdateAction follows until
 * arrival. Ctrl(false) turns the hitbox off, stops the move and parks the double at (0, 20).
 */
using UnityEngine;

public class AILexnolShadow : AI
{
    [SerializeField]
    private GameObject damagerDash;

    public override void UpdateAction()
    {
        if (currentAction == Action.attack && actionStep == 0)
        {
            if (StraightTowardsV2(actionPoint, 2f, 0))
            {
                currentAction = Action.none;
            }
        }
    }

    public void Ctrl(bool b)
    {
        AlertTarget = GameObject.FindGameObjectWithTag("Player");
        damagerDash.SetActive(b);
        if (b)
        {
            ActionMoveTowardsTargetOffsetNL(Target.alertTarget, Action.none, Target.self, 25, Target.self, 0, 0, Action.attack);
        }
        else
        {
            currentAction = Action.none;
            transform.position = new Vector2(0, 20);
        }
    }
}
