using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Person: Joestar
/// </summary>
public class Joestar : PlayerControl
{
    [Header("Joestar")]
    [SerializeField] int state = 0;
    bool haveClackerVolley = true;
    [SerializeField] Animator uiFlag;
    [SerializeField] Damager damagerAttack;
    [SerializeField] GameObject moveAttackBullet;
    ClackerVolley clackerVolley;
    bool firing = false;
    [SerializeField] AudioClip dryfire;
    [SerializeField] GunnerVelocity gunnerVelocity;
    [SerializeField] GunnerVelocity gunnerGrenade;
    [SerializeField] GunnerPosition gunnerDash;
    bool skillRunAway = false;

    readonly WaitForSeconds runAwayDur = new WaitForSeconds(2);
    bool runAwayCDb = true;
    readonly WaitForSeconds runAwayCD = new WaitForSeconds(2);
    float releaseTimeLeft;
    float releaseTimeRight;
    bool runingLeft = false;
    bool runingRight = false;

    void Start()
    {
        uiFlag.SetTrigger("style0");

        skillRunAway = true;
    }

    protected override void HorizontalMovement()
    {
        if (inputManager.ArrowLeft == InputManager.ButtonStates.ButtonPressed)
        {
            MoveAnim(1);

            // A second press within 0.2 s of letting go in the same direction starts a dash, which
            // is gated by its own cooldown.
            if(Time.time - releaseTimeLeft < .2f && skillRunAway && !runingLeft && runAwayCDb)
            {
                RunAwayInit(true);
            }

            if (!runingLeft)
            {
                vx = moveSpeed * -1f;
            }
            else
            {
                // While dashing, speed is doubled in that direction.
                vx = moveSpeed * -2f;
            }
        }
        else if (inputManager.ArrowRight == InputManager.ButtonStates.ButtonPressed)
        {
            MoveAnim(2);

            if (Time.time - releaseTimeRight < .2f && skillRunAway && !runingRight && runAwayCDb)
            {
                RunAwayInit(false);
            }

            if (!runingRight)
            {
                vx = moveSpeed;
            }
            else
            {
                vx = moveSpeed * 2;
            }
        }
        else
        {
            // Must run before vx is zeroed, since RunAway reads vx to find the key that was let
            // go.
            RunAway();

            vx = 0;
            MoveAnim(0);
        }
    }

    void RunAway()
    {
        // The release time is set only on the frame movement stops, and the dash in that direction
        // ends there.
        if (vx != 0)
        {
            if (isFacingRight)
            {
                runingRight = false;
                releaseTimeRight = Time.time;
            }
            else
            {
                runingLeft = false;
                releaseTimeLeft = Time.time;
            }
        }
    }

    void RunAwayInit(bool left)
    {
        if (0 != audioSpell.Length)
        {
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioSpell[Random.Range(0, audioSpell.Length)]);
        }

        gunnerDash.Fire(isFacingRight, null);
        
        if (left)
        {
            runingLeft = true;
        }
        else
        {
            runingRight = true;
        }

        // The dash lasts 2 s and its cooldown is also 2 s, both started together.
        runAwayCDb = false;
        StartCoroutine(RunAwayExit());
        StartCoroutine(RunAwayCDExit());
    }

    IEnumerator RunAwayExit()
    {
        yield return runAwayDur;
        runingLeft = false;
        runingRight = false;
    }

    IEnumerator RunAwayCDExit()
    {
        yield return runAwayCD;
        runAwayCDb = true;
    }

    protected override void Attack()
    {
        if (0 == state)
        {
            if (0 != attackTimer)
            {
                return;
            }

            // A moving attack throws the clacker only if it is back in hand; otherwise a normal
            // attack is made.
            if (moving && haveClackerVolley)
            {
                if (0 != audioMoveAttack.Length)
                {
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioMoveAttack[Random.Range(0, audioMoveAttack.Length)]);
                }
                SetTriggerMoveAttack();

                attackTimer = attackSpeed[1];
            }
            else
            {
                if (0 != audioAttack.Length)
                {
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioAttack[Random.Range(0, audioAttack.Length)]);
                }
                SetTriggerAttack();
                attackTimer = attackSpeed[0];
            }
        }
        else if (1 == state)
        {
            // Needs at least 1 MP to start; each shot then costs 1 MP in AnimFire.
            if(playerMP.EnoughMP(1))
            {
                firing = true;
                animator.SetFloat("firing", 1);
                SetTriggerFire();
            }
            else
            {
                PersistentSingleton<SoundManager>.Instance.PlaySE(dryfire, transform.position);
            }
        }
    }

    protected override void JumpAttack()
    {
        if(0 != attackTimer)
        {
            return;
        }

        if (0 == state)
        {
            if (haveClackerVolley)
            {
                SetTriggerJumpAttack();
            }
        }
        else if (1 == state)
        {
            if (playerMP.EnoughMP(1))
            {
                firing = true;
                animator.SetFloat("firing", 1);
                SetTriggerJumpFire();
            }
            else
            {
                PersistentSingleton<SoundManager>.Instance.PlaySE(dryfire, transform.position);
            }
        }
    }

    protected override void BButtonUp()
    {
        if (firing)
        {
            firing = false;
            animator.SetFloat("firing", -1);
            SetTriggerIdle();
        }
    }

    protected override void JumpJump()
    {
        if (0 == state)
        {
            SetTriggerJumpJump();
            if (0 != audioJumpJump.Length)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioJumpJump[0]);
            }
            vy = airJumpVelocity;

            curAirJumpTime--;
        }
        else if (1 == state)
        {
            // The grenade air jump needs 9 MP; the cost is taken in AnimJumpJumpFire.
            if(playerMP.EnoughMP(9))
            {
                SetTriggerJumpJump1();
                vy = 10;

                curAirJumpTime--;
            }
        }
    }

    protected override void CharSkill()
    {
        if(0 == state)
        {
            state = 1;
            uiFlag.SetTrigger("style1");
            SetFloatState(1);
            // Gun mode turns MP regen off; melee mode sets it back to 3.
            playerMP.SetMpRegen(0);
        }
        else if(1 == state)
        {
            state = 0;
            uiFlag.SetTrigger("style0");
            SetFloatState(0);
            playerMP.SetMpRegen(3);
        }
    }

    void AnimAttack()
    {
        // Damager attackDamager
        damagerAttack.ClearIgnoreList();
    }

    void AnimMoveAttack()
    {
        // Marked as thrown before spawning so no second throw can start before it returns.
        haveClackerVolley = false;

        // The bullet is made once and then reused; if it destroyed itself, a new one is made.
        if (null == clackerVolley)
        {
            clackerVolley = Instantiate(moveAttackBullet, transform.position, Quaternion.identity).GetComponent<ClackerVolley>();
        }
        else
        {
            clackerVolley.gameObject.transform.position = transform.position;
            clackerVolley.gameObject.SetActive(true);
        }
        
        // Target point is 10 units ahead in the facing direction, e.g. x 5 facing left gives x -5.
        float targetOffsetX = (isFacingRight ? 10 : -10);
        clackerVolley.StartMove(this, new Vector2(targetOffsetX + transform.position.x, transform.position.y));
    }

    public void ClackerVolleyBack()
    {
        haveClackerVolley = true;
    }

    void AnimFire()
    {
        if (playerMP.EnoughMP(1))
        {
            // The cast truncates, so the spread is whole degrees from -2 to 2.
            gunnerVelocity.shootAngle = (int)Random.Range(-3f, 3f);
            gunnerVelocity.Fire(isFacingRight, null);
            playerMP.CostMP(1);
        }
        else
        {
            // Running out of MP mid-burst drops back to idle.
            SetTriggerIdle();
        }
    }

    void AnimJumpJumpFire()
    {
        gunnerGrenade.Fire(isFacingRight, null);
        playerMP.CostMP(9);
    }
}
