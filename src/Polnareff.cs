/*
 * Specialises the player for one character with a short forward dash on the jump attack, a
 * two-stage air jump and a guard that blocks weak frontal hits; Upgrade enables these through
 * unlocks. StartDash fills the dash fields, which then override the speeds from HorizontalMovement
 * and VerticalMovement until dashTimer runs out; CtrlFalse cancels a dash. The skill button spends
 * 100 MP on a timed ghost spell when grounded, falls back to the guard if MP is short, or
 * otherwise blinks the MP bar.
 */
using System.Collections;
using UnityEngine;

public class Polnareff : PlayerControl
{
    [Header("Polnareff")]
    [SerializeField] StandSilverC standSilver;
    [SerializeField] GameObject victoryGo;

    bool guard;
    /// <summary>
    /// Spell length in seconds for BuffUI and SetGhost; unlock 4 raises it from 8 to 12.
    /// </summary>
    int dur = 8;
    readonly int spellCost = 100;
    readonly WaitForSeconds wfsSkill3 = new WaitForSeconds(1);
    /// <summary>
    /// True for one second after a guard; while it is set, Damageable blocks frontal hits under 15
    /// damage.
    /// </summary>
    bool fs;
    Coroutine skill3Coroutine;
    /// <summary>
    /// Set by unlock 6 together with two air jumps; the second air jump then becomes a stronger
    /// jump assisted by the stand.
    /// </summary>
    bool iggyJump;

    [SerializeField] GunnerPosition gunnerAvd;
    [SerializeField] GunnerVelocity gunnerFire;
    bool buff;

    //DashImpl
    float dashTimer;
    float dashSpeedX;
    float dashSpeedY;
    bool dashFacingRight;

    private void Start()
    {
        shieldSfx = Resources.Load<AudioClip>("Audio/shield");
    }

    /// <summary>
    /// Turning is never locked here, and pressing toward the side opposite the dash direction ends
    /// the dash at once.
    /// </summary>
    protected override void HorizontalMovement()
    {
        //同原版怕延迟
        if (inputManager.ArrowLeft == InputManager.ButtonStates.ButtonPressed)
        {
            MoveAnim(1);
            if (dashFacingRight != isFacingRight) dashTimer = 0;
            vx = moveSpeed * -1;
        }
        else if (inputManager.ArrowRight == InputManager.ButtonStates.ButtonPressed)
        {
            MoveAnim(2);
            if (dashFacingRight != isFacingRight) dashTimer = 0;
            vx = moveSpeed;
        }
        else
        {
            vx = 0;
            MoveAnim(0);
        }

        // While a dash runs, its speed replaces the walking speed in the dash direction, whatever
        // the input.
        if (dashTimer > 0)
        {
            dashTimer -= Time.deltaTime;
            int f = dashFacingRight ? 1 : -1;
            vx = dashSpeedX * f;
        }
    }

    void StartDash(float dashTime, float speedX, float speedY, bool facingRight)
    {
        dashTimer = dashTime;
        dashSpeedX = speedX;
        dashSpeedY = speedY;
        dashFacingRight = facingRight;
    }

    protected override void VerticalMovement()
    {
        vy = body2D.velocity.y;
        if (!lockJump)
        {
            if (inputManager.AButton == InputManager.ButtonStates.ButtonDown)
            {
                if (grounded || graceTimer > 0)
                {
                    //jump
                    gunnerJump.Fire(true);
                    graceTimer = -1;
                    transform.position = new Vector2(transform.position.x, transform.position.y + 0.2f);
                    vy = jumpVelocity;
                }
                else if (curAirJumpTime > 0)
                {
                    //jumpjump
                    JumpJump();
                }
            }
            else if (inputManager.AButton == InputManager.ButtonStates.ButtonUp)
            {
                if (!freeJump) return;

                if (vy > 16.7f) vy = 5;
                else if (vy > 12.6f) vy = 3;
                else if (vy > 6.3f) vy = 1;
                else if (vy > 0) vy = 0;
            }
            // During a dash vy is forced to dashSpeedY; JumpAttack passes 0, so the dash flies
            // level.
            if (dashTimer > 0) vy = dashSpeedY;
        }

        if (vy < -20) vy = -20;
    }

    public override void CtrlFalse(float dur)
    {
        base.CtrlFalse(dur);
        //Polnareff
        dashTimer = 0;
    }

    protected override void Upgrade()
    {
        // Each of the eight unlock slots adds its bonus once; for example, slots 0 and 7 together
        // give +60 maximum HP.
        for (int i = 0; i < 8; i++)
        {
            if (TempData.GetPolSkillUnlocked(i) == 1)
            {
                switch (i)
                {
                    case 0: MaximumHP += 30; break;
                    case 1: playerMP.SetMpRegen(5); break;
                    case 2: playerMP.UpdataMP(100); break;
                    case 3: guard = true; break;
                    case 4: dur = 12; break;
                    case 5: standSilver.JumpJumpShadowEnable(); break;
                    case 6: iggyJump = true; airJumpTimes = 2; break;
                    case 7: MaximumHP += 30; break;

                }
            }
        }
    }

    public override bool Damageable(Vector2 attackerV2, bool ignoreShield, bool ignoreInvulnerable, int damage)
    {
        if (CurrentHP <= 0) return false;
        if (!ignoreInvulnerable && Invulnerable) return false;
        if (!ignoreShield && shield) return false;
        // Blocks only attacks from the side the player faces that deal under 15 damage during the
        // guard window; the HP, invulnerability and shield checks come first.
        if (IsFacingV2(attackerV2) && damage < 15 && fs)
        {
            PlaySeShield();
            return false;
        }

        return true;
    }

    protected override void JumpAttack()
    {
        base.JumpAttack();

        StartDash(0.2f, 20, 0, isFacingRight);
    }

    protected override void JumpJump()
    {
        if (attackTimer != 0) return;
        if (iggyJump)
        {
            // With two air jumps, the first (counter at 2) is a normal air jump, and the second
            // (counter at 1) plays the first jump clip, triggers the stand's IggyJump and sets vy
            // to 25.
            if (curAirJumpTime == 2)
            {
                SetTriggerJumpJump();
                vy = airJumpVelocity;
                if (playerStand != null) playerStand.SetTriggerJumpJump(isFacingRight);
            }
            else if (curAirJumpTime == 1)
            {
                if (audioJumpJump.Length != 0)
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioJumpJump[0]);
                standSilver.IggyJump();
                vy = 25;
            }
        }
        else
        {
            SetTriggerJumpJump();
            vy = airJumpVelocity;
            if (playerStand != null) playerStand.SetTriggerJumpJump(isFacingRight);
        }

        // The counter drops and the cooldown starts on every accepted air jump, whichever branch
        // ran.
        curAirJumpTime--;
        attackTimer = attackSpeed[3];
    }

    protected override void CharSkill()
    {
        if (playerMP.EnoughMP(spellCost))
        {
            // MP is checked first, so with enough MP but while airborne nothing happens and the
            // guard is not tried.
            if (!grounded) return;

            if (buff)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[1]);
                SetTriggerCombo();
                playerStand.SetTriggerSpell1(isFacingRight);
                playerMP.CostMP(spellCost);
                TheWorld();
                StartCoroutine(SpellTheWorldExit());
                Singleton<GameTimer>.Instance.Timing(false);
                gunnerAvd.Fire(isFacingRight);
            }
            else
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[0]);
                SetTriggerSpell();
                playerStand.SetTriggerSpell(isFacingRight);
                playerMP.CostMP(spellCost);
                Singleton<BuffUI>.Instance.Spell(2, dur);
                StartCoroutine(SetGhost(dur));
            }
        }
        else if (guard)
        {
            // The guard shares attackTimer and uses attackSpeed[4]; restarting the coroutine makes
            // the one-second block window count from the latest guard.
            if (attackTimer != 0) return;
            standSilver.Guard();
            attackTimer = attackSpeed[4];

            if (skill3Coroutine != null) StopCoroutine(skill3Coroutine);
            skill3Coroutine = StartCoroutine(Spell1());
        }
        else playerMP.MpSliderBlink();
    }

    IEnumerator Spell1()
    {
        fs = true;
        yield return wfsSkill3;
        fs = false;
    }

    IEnumerator SetGhost(float delay)
    {
        ghostShadow.SetGhostOn(true);
        standSilver.Spell(true);
        yield return new WaitForSeconds(delay);

        ghostShadow.SetGhostOn(false);
        standSilver.Spell(false);
    }

    IEnumerator SpellTheWorldExit()
    {
        yield return new WaitForSeconds(3.5f);
        TheWorldExit();
    }

    void AnimAvdAnswer()
    {
        PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[2]);
    }

    void AnimFire()
    {
        // Random.Range with integers excludes the upper bound, so the angle falls between 150 and
        // 179.
        gunnerFire.shootAngle = 150 + Random.Range(0, 30);
        gunnerFire.Fire(isFacingRight);
    }

    void AnimEnd()
    {
        PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[3]);
        // Resumes the game timer that the buffed skill paused, then starts the ghost spell.
        Singleton<GameTimer>.Instance.Timing(true);
        Singleton<BuffUI>.Instance.Spell(2, dur);
        StartCoroutine(SetGhost(dur));
    }

    void AnimVictory()
    {
        Instantiate(victoryGo, transform.position, Quaternion.identity);
    }
}
