/*
 * Boss that jumps on every other decision. Between jumps it shoots a bullet when the alert target
 * is under 8 units away horizontally, and otherwise walks toward the target at offset 3. The jump
 * runs two steps, the second reversing the first's offset of 4, and then idles; a walk idles on
 * arrival.
 */
using UnityEngine;
public class AIKnightMan : AI
{
    [Header("AIKnightMan")]
    public GameObject bullet;
    public Transform shootPoint;
    /// <summary>
    /// Starting at -1 makes the first decision a jump.
    /// </summary>
    private int selectAction = -1;
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
    }
    public override void AutoDecision()
    {
        if (sleep)
        {
            return;
        }
        if (!DecAction)
        {
            return;
        }
        // The distance is measured only after a jump, so the gap at that moment picks between
        // shooting and walking: for example, 5 units apart gives a shot and 12 gives a walk.
        if (selectAction == 0)
        {
            float disX = DistanceAbsX(AlertTarget.transform.position);
            if (disX < 8)
            {
                selectAction = 1;
            }
            else
            {
                selectAction = 2;
            }
        }
        else
        {
            selectAction = 0;
        }
        if (selectAction == 0)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.jump, Target.self, 4, Target.self, 4, 0, Action.jump);
        }
        else if (selectAction == 1)
        {
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
        }
        else if (selectAction == 2)
        {
            ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.move, Target.alertTarget, 3, Target.self, 0, 0, Action.move);
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jump)
        {
            if (currentAction == Action.jump)
            {
                if (actionStep == 0)
                {
                    if (JumpTowardsV2(actionPoint))
                    {
                        ActionMoveTowardsTargetOffsetBoss(Target.none, Action.none, Target.self, 4, Target.self, -4, 1, Action.jump);
                    }
                }
                else if (actionStep == 1)
                {
                    if (JumpTowardsV2(actionPoint))
                    {
                        ActionToIdle();
                        return;
                    }
                }
            }
        }
        else if (currentAction == Action.move)
        {
            if (StraightTowardsV2(actionPoint))
            {
                ActionToIdle();
            }
        }
    }
    private void AnimAttack()
    {
        LookAtTarget(AlertTarget);
        // The bullet spawns at shootPoint and is started with this object and the alert target.
        Instantiate(bullet, shootPoint.position, Quaternion.identity).GetComponent<BulletKnightMan>().StartMove(gameObject, AlertTarget);
    }
}
