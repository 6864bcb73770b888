/*
 * Leaping enemy that, while on camera, reloads its single attack timer and starts a two-step jump
 * action each time the timer is zero. The second step is begun with the opposite offset once the
 * first completes, and the fish then goes idle. Water splashes spawn at a fixed point 2 units
 * above the start position whenever the fish crosses that height.
 */
using UnityEngine;
public class AIChipDaleFish : AI
{
    [Header("ChipDaleFish")]
    public GameObject water;
    private Vector2 waterV2;
    private bool jump = true;
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        SetAttackTimerNum(1);
        waterV2 = new Vector2(initPosition.x, initPosition.y + 2);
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
        if (attackTimer[0] == 0)
        {
            attackTimer[0] = attackSpeed[0];
            ActionMoveTowardsTargetOffsetNL(Target.none, Action.jump, Target.self, 0, Target.self, 8, 0, Action.jump);
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            // The jump flag makes each crossing spawn water once: going above the line clears the
            // flag and coming back below sets it again.
            if (transform.position.y > initPosition.y + 2 && jump)
            {
                jump = false;
                InstantiateWater();
            }
            if (transform.position.y < initPosition.y + 2 && !jump)
            {
                jump = true;
                InstantiateWater();
            }
            if (actionStep == 0)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    ActionMoveTowardsTargetOffsetNL(Target.none, Action.attack, Target.self, 0, Target.self, -8, 1, Action.jump);
                }
            }
            else if (actionStep == 1)
            {
                if (JumpTowardsV2(actionPoint))
                {
                    ActionToIdle();
                }
            }
        }
    }
    private void InstantiateWater()
    {
        Instantiate(water, waterV2, Quaternion.identity);
    }
}
