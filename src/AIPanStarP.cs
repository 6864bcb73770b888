/*
 * Runs a boss that cycles through three attacks in the fixed order 0, 1, 2, 0 and teleports before
 * each one. Attack 0 appears 2 units right of the target and strikes, and the AnimAttack event
 * repeats the strike once from 2 units left. Attack 1 warps to an outer move point, and its
 * AnimMoveAttack event sets a charge point that UpdateAction drives toward before idling. Attack 2
 * warps to a random jump point and fires gun 0 when AnimJumpAttack runs.
 */
using UnityEngine;

public class AIPanStarP : AI
{
    [Header("PanStarP")]
    private int attackTimes = -1;

    /// <summary>
    /// This starts at -1 so the first increment in AutoDecision picks attack 0.
    /// </summary>
    private int selectAction = -1;

    public Transform[] movePoints;

    public Transform[] jumpAttackPoints;


    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        GetShootComponent();
    }

    public override void AutoDecision()
    {
        if (sleep) return;

        if (!DecAction) return;

        //select action
        //0-attack;1-moveattack;2-jump
        if (selectAction == 2)
        {
            selectAction = 0;
        }
        else
        {
            selectAction++;
        }

        //action
        if (selectAction == 0)
        {
            transform.position = new Vector2(AlertTarget.transform.position.x + 2, AlertTarget.transform.position.y);
            LookAtTarget(AlertTarget);
            // Marks the first of two strikes, and AnimAttack reads this marker.
            attackTimes = 1;
            SetTriggerAttack();
        }
        else if (selectAction == 1)
        {
            // The middle point movePoints[1] decides the start: if the target lies right of it the
            // boss starts at movePoints[0], otherwise at movePoints[2].
            if(AlertTarget.transform.position.x - movePoints[1].position.x > 0)
            {
                transform.position = movePoints[0].position;
            }
            else
            {
                transform.position = movePoints[2].position;
            }

            SetTriggerMoveAttack();
        }
        else if (selectAction == 2)
        {
            // The integer Random.Range excludes 4, so i is 0–3 and jumpAttackPoints needs at least
            // four entries.
            int i = Random.Range(0, 4);
            transform.position = jumpAttackPoints[i].position;
            LookAtTarget(AlertTarget);
            SetTriggerJumpAttack();
        }        
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.moveAttack)
        {
            if (StraightTowardsV2(actionPoint, 2, 0))
            {
                ActionToIdle();
            }
        }
    }

    #region animevent

    void AnimAttack()
    {
        // After the second strike starts, attackTimes is 2, so the next event sends the boss to
        // idle.
        if(attackTimes == 1)
        {
            attackTimes++;
            transform.position = new Vector2(AlertTarget.transform.position.x - 2, AlertTarget.transform.position.y);
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
        }
        else
        {
            SetTriggerIdle();
        }
    }

    void AnimMoveAttack()
    {
        // The charge point is offset 25 from the boss's own position, and UpdateAction's
        // moveAttack branch runs it there.
        ActionMoveTowardsTargetOffsetBoss(Target.alertTarget, Action.none, Target.self, 25, Target.self, 0, 0, Action.moveAttack);
    }

    void AnimJumpAttack()
    {
        LookAtTarget(AlertTarget);
        Shoot(0, AlertTarget);
    }

    #endregion
}
