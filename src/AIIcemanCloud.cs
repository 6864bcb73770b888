/*
 * Cloud that drifts from its spawn point by the inspector offset v2, then stops and triggers its
 * attack; AnimAttack shoots slot 0 at the alert target.
 */
using UnityEngine;
public class AIIcemanCloud : AI
{
    [Header("IcemanCloud")]
    public Vector2 v2;
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
        // v2 is turned from an offset into an absolute point here, once.
        v2 = new Vector2(transform.position.x + v2.x, transform.position.y + v2.y);
        currentAction = Action.move;
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            if (StraightTowardsV2(v2))
            {
                currentAction = Action.none;
                SetTriggerAttack();
            }
        }
    }
    private void AnimAttack()
    {
        Shoot(0, AlertTarget);
    }
}
