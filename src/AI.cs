using System.Collections;
using UnityEngine;

/// <summary>
/// Brain of every enemy, boss and summon. While awake and deciding it makes a decision each frame
/// its animator is in Idle (AutoDecision), then advances the running action (UpdateAction). A
/// boss starts asleep: its intro starts when it comes into the camera's view, and BossIntroExit
/// wakes it.
/// </summary>
public class AI : Unit
{
    public enum Action
    {
        none,
        move,
        jump,
        attack,
        moveAttack,
        jumpAttack,
        jumpJump,
        dash,
        spell,
        intro1
    }

    /// <summary>
    /// The point an action's x or y is measured from: the unit itself or its AlertTarget.
    /// </summary>
    public enum Target
    {
        none,
        self,
        alertTarget
    }

    /// <summary>
    /// The player, found by the "Player" tag once it exists; summons clear it and pick their own.
    /// </summary>
    [Header("AI")]
    public GameObject AlertTarget;
    /// <summary>
    /// Set on bosses: nothing is decided until the intro ends.
    /// </summary>
    public bool sleep;
    /// <summary>
    /// Cooldown of each attack timer, in seconds.
    /// </summary>
    public float[] attackSpeed;
    protected float[] attackTimer;
    protected bool DecAction = true;

    protected Action currentAction;
    protected int actionStep;
    protected int actionSelect;
    protected int currentState;
    protected Vector2 actionPoint;
    protected Vector2 initPosition;
    protected Vector2 deathP;
    protected int charID;

    private global::Shoot shoot;
    private bool alertTargetFound;
    private bool introEntered;

    /// <summary>
    /// The placement point is kept as initPosition. Looking for the player here, before a summon's
    /// OnEnable clears AlertTarget, keeps summons from being pointed at the player.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        SetInitPosition();
        FindAlertTarget();
    }

    /// <summary>
    /// Nothing runs before the player has existed or after death. A sleeping boss only waits to
    /// come into view; time stops (DecAction false) freeze timers and actions alike.
    /// </summary>
    public override void Update()
    {
        base.Update();
        FindAlertTarget();
        if (!alertTargetFound || CurrentHP <= 0)
        {
            return;
        }
        if (sleep)
        {
            if (!introEntered && InCamera())
            {
                introEntered = true;
                Singleton<LevelManager>.Instance.IHaveVictoryAnim(this);
                BossIntroEnter();
            }
            return;
        }
        if (!DecAction)
        {
            return;
        }

        // Timers stop at exactly 0, which the subclasses test for.
        if (attackTimer != null)
        {
            for (int i = 0; i < attackTimer.Length; i++)
            {
                if (attackTimer[i] > 0) attackTimer[i] -= Time.deltaTime;
                else attackTimer[i] = 0;
            }
        }

        // A new decision comes once the animation that ends an action (ActionToIdle, or
        // currentAction none and a trigger) is back in Idle; a unit without an animator decides
        // whenever no action runs.
        if (animator != null ? animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") : currentAction == Action.none)
        {
            AutoDecision();
        }
        UpdateAction();
    }

    private void FindAlertTarget()
    {
        if (alertTargetFound)
        {
            return;
        }
        AlertTarget = GameObject.FindGameObjectWithTag("Player");
        alertTargetFound = AlertTarget != null;
    }

    public virtual void AutoDecision()
    {
    }

    public virtual void UpdateAction()
    {
    }

    public virtual void BossIntroEnter()
    {
        SetTriggerIntro();
    }

    /// <summary>
    /// The boss's pose when the player loses.
    /// </summary>
    public virtual void Victory()
    {
        SetTriggerVictory();
    }

    public void SleepFalse()
    {
        sleep = false;
    }

    public void DecActionFalse()
    {
        DecAction = false;
    }

    public void DecActionTrue()
    {
        DecAction = true;
    }

    /// <summary>
    /// A dying unit plays its death and drops its KillRewards, if it carries any.
    /// </summary>
    public override void Death()
    {
        base.Death();
        SetTriggerDeath();
        KillRewards killRewards = GetComponent<KillRewards>();
        if (killRewards != null)
        {
            killRewards.Drop();
        }
    }

    /// <summary>
    /// Called by BossDeath when the boss's death animation starts: the stage is cleared.
    /// </summary>
    public void AnimDeath()
    {
        Singleton<LevelManager>.Instance.Victory();
    }

    /// <summary>
    /// Flees to deathP, then leaves the scene.
    /// </summary>
    protected IEnumerator RunAway()
    {
        while (!StraightTowardsV2(deathP))
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }

    protected void Rebirth()
    {
        UpdataHP(MaximumHP);
    }

    protected void GetCharID()
    {
        charID = TempData.GetCharacterID();
    }

    protected void SetInitPosition()
    {
        initPosition = transform.position;
    }

    protected void SetAttackTimerNum(int num)
    {
        attackTimer = new float[num];
    }

    protected bool HpLessThan(float f)
    {
        return CurrentHP < f * MaximumHP;
    }

    protected float DistanceAbsY(Vector2 vector2)
    {
        return Mathf.Abs(vector2.y - transform.position.y);
    }

    /// <summary>
    /// True while the unit is inside the main camera's view.
    /// </summary>
    protected bool InCamera()
    {
        Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
        return v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
    }

    protected void SetTriggerShoot()
    {
        animator.SetTrigger("Shoot");
    }

    #region Shoot
    protected void GetShootComponent()
    {
        shoot = GetComponent<global::Shoot>();
    }

    /// <summary>
    /// Fires pattern i of the unit's Shoot in the facing direction, or at the target for aimed
    /// patterns.
    /// </summary>
    protected void Shoot(int i, GameObject target = null)
    {
        shoot.StartShoot(i, isFacingRight, target);
    }
    #endregion

    #region Direction
    /// <summary>
    /// A point at the same x leaves the facing as it is.
    /// </summary>
    protected void LookAtVector2(Vector2 v2)
    {
        if (v2.x > transform.position.x)
        {
            isFacingRight = true;
        }
        else if (v2.x < transform.position.x)
        {
            isFacingRight = false;
        }
        ResetDirection();
    }

    protected void LookAtTarget(GameObject target)
    {
        LookAtVector2(target.transform.position);
    }

    protected void LookAtAttack()
    {
        LookAtTarget(AlertTarget);
        SetTriggerAttack();
    }

    /// <summary>
    /// Turns the transform to isFacingRight: facing left is a 180° Y rotation, as for the heroes.
    /// </summary>
    protected void ResetDirection()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0, isFacingRight ? 0 : 180, 0));
    }
    #endregion

    #region Action
    /// <summary>
    /// lookAt: whom to face first (alertTarget, or none to keep the facing); trigger: the animation
    /// to start (none starts none); actionPoint x is xTarget's x plus xOffset forward (the side
    /// faced after turning) and y is yTarget's y plus yOffset up; step and action become actionStep
    /// and currentAction.
    /// </summary>
    protected void ActionMoveTowardsTargetOffsetBoss(Target lookAt, Action trigger, Target xTarget, float xOffset, Target yTarget, float yOffset, int step, Action action)
    {
        if (lookAt == Target.alertTarget)
        {
            LookAtTarget(AlertTarget);
        }
        SetTriggerAction(trigger);
        SetActionPointBoss(xTarget, xOffset, yTarget, yOffset);
        actionStep = step;
        currentAction = action;
    }

    /// <summary>
    /// The same as ActionMoveTowardsTargetOffsetBoss, for regular enemies and summons.
    /// </summary>
    protected void ActionMoveTowardsTargetOffsetNL(Target lookAt, Action trigger, Target xTarget, float xOffset, Target yTarget, float yOffset, int step, Action action)
    {
        ActionMoveTowardsTargetOffsetBoss(lookAt, trigger, xTarget, xOffset, yTarget, yOffset, step, action);
    }

    /// <summary>
    /// As ActionMoveTowardsTargetOffsetBoss, with actionPoint x kept between the world x positions
    /// left and right.
    /// </summary>
    protected void ActionMoveTowardsTargetOffsetLimit(Target lookAt, Action trigger, Target xTarget, float xOffset, Target yTarget, float yOffset, int step, Action action, int left, int right)
    {
        ActionMoveTowardsTargetOffsetBoss(lookAt, trigger, xTarget, xOffset, yTarget, yOffset, step, action);
        actionPoint = new Vector2(Mathf.Clamp(actionPoint.x, left, right), actionPoint.y);
    }

    /// <summary>
    /// Faces lookAt, starts trigger's animation and heads for point.
    /// </summary>
    protected void ActionMoveTowardsV2(Vector2 lookAt, Action trigger, Vector2 point, int step, Action action)
    {
        LookAtVector2(lookAt);
        SetTriggerAction(trigger);
        actionPoint = point;
        actionStep = step;
        currentAction = action;
    }

    /// <summary>
    /// actionPoint x is xTarget's x plus xOffset in the facing direction; y is yTarget's y plus
    /// yOffset.
    /// </summary>
    protected void SetActionPointBoss(Target xTarget, float xOffset, Target yTarget, float yOffset)
    {
        int forward = isFacingRight ? 1 : -1;
        actionPoint = new Vector2(TargetPosition(xTarget).x + forward * xOffset, TargetPosition(yTarget).y + yOffset);
    }

    private Vector2 TargetPosition(Target target)
    {
        if (target == Target.alertTarget)
        {
            return AlertTarget.transform.position;
        }
        return transform.position;
    }

    private void SetTriggerAction(Action action)
    {
        switch (action)
        {
            case Action.move: SetTriggerMove(); break;
            case Action.jump: SetTriggerJump(); break;
            case Action.attack: SetTriggerAttack(); break;
            case Action.moveAttack: SetTriggerMoveAttack(); break;
            case Action.jumpAttack: SetTriggerJumpAttack(); break;
            case Action.jumpJump: SetTriggerJumpJump(); break;
            case Action.dash: SetTriggerDash(); break;
            case Action.spell: SetTriggerSpell(); break;
            case Action.intro1: SetTriggerIntro1(); break;
        }
    }

    /// <summary>
    /// Ends the running action: the next decision comes once the animation is back in Idle.
    /// </summary>
    protected void ActionToIdle()
    {
        currentAction = Action.none;
        SetTriggerIdle();
    }

    protected void ActionToRoll()
    {
        currentAction = Action.none;
        SetTriggerRoll();
    }
    #endregion

    #region Move
    /// <summary>
    /// Moves in a straight line at moveSpeed * mult; true once within distance of v2 (0: exactly
    /// on it).
    /// </summary>
    protected bool StraightTowardsV2(Vector2 v2, float mult = 1, float distance = 0)
    {
        transform.position = Vector2.MoveTowards(transform.position, v2, moveSpeed * mult * Time.deltaTime);
        return DistanceAbsXY(v2) <= distance;
    }

    /// <summary>
    /// A hop: x and y each move at moveSpeed * mult, so the shorter side ends first; true on
    /// arrival.
    /// </summary>
    protected bool JumpTowardsV2(Vector2 v2, float mult = 1)
    {
        float d = moveSpeed * mult * Time.deltaTime;
        transform.position = new Vector2(Mathf.MoveTowards(transform.position.x, v2.x, d), Mathf.MoveTowards(transform.position.y, v2.y, d));
        return DistanceAbsXY(v2) == 0;
    }

    /// <summary>
    /// One step in a straight line at moveSpeed * mult; callers test arrival themselves.
    /// </summary>
    protected void LinearTowardsV2(Vector2 v2, float mult = 1)
    {
        transform.position = Vector2.MoveTowards(transform.position, v2, moveSpeed * mult * Time.deltaTime);
    }

    /// <summary>
    /// Faces the player and runs along x, at moveSpeed * mult, to offset units in front of it (-1:
    /// one unit short); true on arrival.
    /// </summary>
    protected bool DashTowardsPlayer(float offset, float mult)
    {
        LookAtTarget(AlertTarget);
        int forward = isFacingRight ? 1 : -1;
        return StraightTowardsV2(new Vector2(AlertTarget.transform.position.x + forward * offset, transform.position.y), mult);
    }
    #endregion
}
