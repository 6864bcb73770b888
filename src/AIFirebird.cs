/*
 * Boss that alternates, decision by decision, between triggering a shot aimed at EdgePoint[4] and
 * a three-leg sweep. UpdateAction sets currentAction to none after legs 0 and 1 and triggers an
 * animation. Only AnimMoveAttack and AnimMoveAttack1 start legs 1 and 2, so the sweep waits on
 * them between legs. EdgePoint needs at least five entries, and index 4 is the reference for every
 * side test.
 */
using UnityEngine;
public class AIFirebird : AI
{
    [Header("Firebird")]
    public GameObject[] EdgePoint;
    private Vector2 moveAttackv2;
    public override void Awake()
    {
        base.Awake();
        GetShootComponent();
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
        if (actionSelect == 0)
        {
            actionSelect = 1;
        }
        else
        {
            actionSelect = 0;
        }
        if (actionSelect == 0)
        {
            SetTriggerAttack();
            return;
        }
        if (actionSelect == 1)
        {
            // From the right of EdgePoint[4] the first leg targets EdgePoint[1], and from the left
            // it targets EdgePoint[2].
            if (transform.position.x > EdgePoint[4].transform.position.x)
            {
                moveAttackv2 = EdgePoint[1].transform.position;
            }
            else
            {
                moveAttackv2 = EdgePoint[2].transform.position;
            }
            ActionMoveTowardsV2(EdgePoint[4].transform.position, Action.move, moveAttackv2, 0, Action.moveAttack);
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.moveAttack)
        {
            if (actionStep == 0)
            {
                if (StraightTowardsV2(actionPoint))
                {
                    currentAction = Action.none;
                    SetTriggerMove1();
                }
            }
            else if (actionStep == 1)
            {
                // This leg alone passes an extra 1.5 to StraightTowardsV2.
                if (StraightTowardsV2(actionPoint, 1.5f))
                {
                    currentAction = Action.none;
                    SetTriggerMove2();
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
    private void AnimAttack()
    {
        Shoot(0, EdgePoint[4]);
    }
    private void AnimMoveAttack()
    {
        // The side is tested again here with the reverse of AutoDecision's pairing: right of
        // EdgePoint[4] picks EdgePoint[2], and left picks EdgePoint[1].
        if (transform.position.x > EdgePoint[4].transform.position.x)
        {
            moveAttackv2 = EdgePoint[2].transform.position;
        }
        else
        {
            moveAttackv2 = EdgePoint[1].transform.position;
        }
        ActionMoveTowardsV2(EdgePoint[4].transform.position, Action.none, moveAttackv2, 1, Action.moveAttack);
    }
    private void AnimMoveAttack1()
    {
        if (transform.position.x > EdgePoint[4].transform.position.x)
        {
            moveAttackv2 = EdgePoint[0].transform.position;
        }
        else
        {
            moveAttackv2 = EdgePoint[3].transform.position;
        }
        ActionMoveTowardsV2(EdgePoint[4].transform.position, Action.move, moveAttackv2, 2, Action.moveAttack);
    }
}
