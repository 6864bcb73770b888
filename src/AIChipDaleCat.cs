/*
 * Boss that alternates an attack with a relocation. Every other decision faces the alert target,
 * triggers the attack and spawns a wind prefab chosen by its side. The decisions in between are
 * either a plain three-waypoint move or a four-waypoint move attack. AutoDecision fills moveV2 and
 * sets step to 0, and UpdateAction walks the waypoints in order, going idle after the last. Each
 * relocation flips onTheRight, so the waypoint sets and the wind prefab swap sides every time.
 */
using UnityEngine;
public class AIChipDaleCat : AI
{
    [Header("ChipDaleCat")]
    public GameObject attackBullet;
    public Transform attackPoint;
    public GameObject[] wind;
    public Transform windPoint;
    public Transform[] moveP;
    public Transform[] moveAttackP;
    private Vector2[] moveV2 = new Vector2[6];
    /// <summary>
    /// moveAttackCount starts at 2 so the first relocation is a plain move, and selectAction starts
    /// at -1 so the first decision is an attack.
    /// </summary>
    private int moveAttackCount = 2, step = -1, selectAction = -1;
    private bool onTheRight = true;
    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        // Traced from the start, decisions run attack, move, attack, move attack, attack, move
        // attack, attack, move, and then repeat, giving one plain move for every two move attacks.
        if (selectAction == 0)
        {
            if (moveAttackCount == 2)
            {
                moveAttackCount = 0;
                selectAction = 1;
            }
            else
            {
                moveAttackCount = moveAttackCount + 1;
                selectAction = 2;
            }
        }
        else
        {
            selectAction = 0;
        }
        if (selectAction == 0)
        {
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
            if (onTheRight)
            {
                Instantiate(wind[0], windPoint.position, Quaternion.identity);
            }
            else
            {
                Instantiate(wind[1], windPoint.position, Quaternion.identity);
            }
        }
        else if (selectAction == 1)
        {
            // The plain move passes two points of moveP and ends on index 3 from the right side or
            // on index 2 from the left.
            if (onTheRight)
            {
                moveV2[0] = moveP[0].position;
                moveV2[1] = moveP[1].position;
                moveV2[2] = moveP[3].position;
            }
            else
            {
                moveV2[0] = moveP[1].position;
                moveV2[1] = moveP[0].position;
                moveV2[2] = moveP[2].position;
            }
            onTheRight = !onTheRight;
            LookAtVector2(moveV2[0]);
            SetTriggerMove();
            step = 0;
            currentAction = Action.move;
        }
        else if (selectAction == 2)
        {
            if (onTheRight)
            {
                moveV2[0] = moveAttackP[0].position;
                moveV2[1] = moveAttackP[4].position;
                moveV2[2] = moveAttackP[7].position;
                moveV2[3] = moveAttackP[3].position;
            }
            else
            {
                moveV2[0] = moveAttackP[1].position;
                moveV2[1] = moveAttackP[5].position;
                moveV2[2] = moveAttackP[6].position;
                moveV2[3] = moveAttackP[2].position;
            }
            onTheRight = !onTheRight;
            LookAtVector2(moveV2[0]);
            SetTriggerMove();
            step = 0;
            currentAction = Action.moveAttack;
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            LinearTowardsV2(moveV2[step]);
            // A waypoint counts as reached only when the distance is exactly zero; step 2 is the
            // last waypoint of a plain move.
            if (DistanceAbsXY(moveV2[step]) == 0)
            {
                if (step == 2)
                {
                    ActionToIdle();
                }
                else
                {
                    step = step + 1;
                }
            }
        }
        else if (currentAction == Action.moveAttack)
        {
            LinearTowardsV2(moveV2[step]);
            if (DistanceAbsXY(moveV2[step]) == 0)
            {
                if (step == 3)
                {
                    ActionToIdle();
                }
                else if (step == 1)
                {
                    SetTriggerMoveAttack();
                    step = step + 1;
                }
                else if (step == 2)
                {
                    LookAtVector2(moveV2[0]);
                    SetTriggerMove();
                    step = step + 1;
                }
                else
                {
                    step = step + 1;
                }
            }
        }
    }
    private void AnimAttack()
    {
        Instantiate(attackBullet, attackPoint.position, Quaternion.identity).GetComponent<BulletChipDaleCat>().StartMove(gameObject, AlertTarget);
    }
}
