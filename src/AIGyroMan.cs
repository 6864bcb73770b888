/*
 * Boss choosing between a ground shot and a jump attack. Its counters stop it from jumping twice
 * in a row or shooting three times in a row, and a coin flip decides otherwise. AnimJump begins
 * the jump attack and jumpAttackStep runs it: the boss rises 9 units and drops a bullet at the
 * target's column. It then waits airTimer seconds, reappears above the target and descends to the
 * start height before idling.
 */
using UnityEngine;
public class AIGyroMan : AI
{
    [Header("AIGyroMan")]
    public GameObject[] bullet;
    public Transform shootPoint;
    [SerializeField]
    private GunnerPosition gunnerGround;
    private Vector2 jumpAttackV2;
    /// <summary>
    /// attackCount counts shots since the last jump, while jumpAttackCount is 1 right after a jump
    /// and is cleared by the next shot.
    /// </summary>
    private int selectAction, attackCount, jumpAttackCount;
    private int jumpAttackStep = -1;
    private float airTimer = 2;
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
        // Forced choices are checked first, so a jump is always followed by a shot and a second
        // consecutive shot forces a jump.
        if (jumpAttackCount == 1)
        {
            selectAction = 0;
        }
        else if (attackCount == 2)
        {
            selectAction = 1;
        }
        else
        {
            // Integer Random.Range(0, 2) yields 0 or 1.
            selectAction = Random.Range(0, 2);
        }
        if (selectAction == 0)
        {
            attackCount = attackCount + 1;
            jumpAttackCount = 0;
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
        }
        else if (selectAction == 1)
        {
            attackCount = 0;
            jumpAttackCount = jumpAttackCount + 1;
            SetTriggerJump();
        }
    }
    public override void UpdateAction()
    {
        if (currentAction == Action.jumpAttack)
        {
            if (jumpAttackStep == 0)
            {
                LinearTowardsV2(jumpAttackV2);
                if (DistanceAbsXY(jumpAttackV2) == 0)
                {
                    // The bullet spawns 9 units above the start height at the target's current x,
                    // not at this unit's position.
                    Vector2 _v2 = new Vector2(AlertTarget.transform.position.x, initPosition.y + 9);
                    Instantiate(bullet[0], _v2, Quaternion.identity).GetComponent<BulletGyroMan>().StartMove(gameObject, AlertTarget);
                    jumpAttackStep = 1;
                }
            }
            else if (jumpAttackStep == 1)
            {
                airTimer = airTimer - Time.deltaTime;
                if (airTimer <= 0)
                {
                    airTimer = 2;
                    // After the 2-second wait the unit is placed directly over the target and its
                    // landing point is set at the start height; airTimer is reset for the next
                    // jump.
                    transform.position = new Vector2(AlertTarget.transform.position.x, initPosition.y + 9);
                    LookAtTarget(AlertTarget);
                    jumpAttackV2 = new Vector2(AlertTarget.transform.position.x, initPosition.y);
                    jumpAttackStep = 2;
                }
            }
            else if (jumpAttackStep == 2)
            {
                LinearTowardsV2(jumpAttackV2, 2);
                if (DistanceAbsXY(jumpAttackV2) == 0)
                {
                    currentAction = Action.none;
                    SetTriggerIdle();
                }
            }
        }
    }
    private void AnimAttack()
    {
        LookAtTarget(AlertTarget);
        Instantiate(bullet[1], shootPoint.position, Quaternion.identity).GetComponent<BulletGyroMan1>().StartMove(gameObject, AlertTarget);
    }
    private void AnimJump()
    {
        gunnerGround.Fire(true);
        LookAtTarget(AlertTarget);
        jumpAttackV2 = new Vector2(transform.position.x, transform.position.y + 9);
        jumpAttackStep = 0;
        currentAction = Action.jumpAttack;
    }
}
