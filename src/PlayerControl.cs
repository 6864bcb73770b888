/*
 * Drives a player character each frame: it reads InputManager buttons, turns them into horizontal
 * and vertical speeds, and writes those speeds to the Rigidbody2D. Ground checks, a short jump
 * grace window and a shared attack cooldown decide which jump or attack a button press triggers.
 * Spells, cutscenes, death and victory can suspend control with timed or indefinite locks
 * (CtrlFalse, RigidbodyKinematic, AnimatorSpeed0), and Update skips all input handling while a
 * lock holds. Subclasses add character-specific moves by overriding the virtual movement, attack,
 * air jump and skill methods.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class PlayerControl : Unit
{
    [Header("PlayerControl")]
    [SerializeField] CharName charName;
    /// <summary>
    /// Starts as normal; Victory sets it to gameover, and from then on CtrlTrue no longer gives
    /// control back.
    /// </summary>
    CharState charState;
    //Audio
    [SerializeField] AudioClip[] audioVictory;
    [SerializeField] AudioClip[] audioVictoryPerfect;
    [SerializeField] AudioClip[] audioDeath;
    [SerializeField] AudioClip[] audioDamage;
    [SerializeField] AudioClip[] audioDamageL;
    [SerializeField] protected AudioClip[] audioAttack;
    [SerializeField] protected AudioClip[] audioMoveAttack;
    [SerializeField] AudioClip[] audioJumpAttack;
    [SerializeField] protected AudioClip[] audioJumpJump;
    [SerializeField] protected AudioClip[] audioSpell;
    [SerializeField] protected AudioClip[] audioSpellAir;
    //Move
    [Header("Move")]
    [SerializeField] Transform[] groundCheck;
    [Header("Jump")]
    [SerializeField] protected float jumpVelocity = 20;
    [SerializeField] protected float airJumpVelocity = 10;
    [SerializeField] protected GunnerPosition gunnerJump;
    [SerializeField] GunnerPosition gunnerGround;
    AudioClip groundSfx;
    protected bool moving;            //for animation
    /// <summary>
    /// Horizontal speed chosen by HorizontalMovement and written to the body at the end of Update;
    /// on frames where a turn lock makes HorizontalMovement return early, it keeps its last value.
    /// </summary>
    protected float vx;
    protected bool vx1;               //使用vx1直接以速度2位移

    protected bool grounded;
    bool preGrounded;
    /// <summary>
    /// Number of air jumps granted on each landing; Ground copies it into curAirJumpTime.
    /// </summary>
    protected int airJumpTimes = 1;
    protected int curAirJumpTime;
    /// <summary>
    /// Vertical speed for this frame, seeded from the body's current velocity so that gravity and
    /// outside impulses carry over.
    /// </summary>
    protected float vy;
    /// <summary>
    /// Read from options in Awake; when set, releasing the jump button while rising cuts the upward
    /// speed, which gives shorter hops.
    /// </summary>
    protected bool freeJump;

    /// <summary>
    /// Counts down from graceJumpTime once the player leaves the ground, and a ground jump is still
    /// accepted while it is above zero; a jump sets it to -1 so the window cannot be used twice.
    /// </summary>
    protected float graceTimer;
    readonly float graceJumpTime = 0.1f;  //落地前的跳跃宽限时间

    //Attack
    [Header("Attack")]
    [SerializeField] protected PlayerMP playerMP;
    /// <summary>0:,1:moving,2:jumping,3:jumpjump</summary>
    public float[] attackSpeed;
    /// <summary>
    /// Shared cooldown: every attack and air jump fires only when it is exactly 0, and Update snaps
    /// it back to 0 once it runs out.
    /// </summary>
    protected float attackTimer;
    public PlayerStand playerStand;
    public GhostShadow ghostShadow;

    //Lock
    protected bool lockHorizontalMove;
    /// <summary>
    /// When true, pressing toward the side the player is not facing is ignored, and vx keeps its
    /// previous value.
    /// </summary>
    protected bool lockTurn;
    /// <summary>
    /// When true, VerticalMovement ignores the A button, but the fall-speed cap still applies.
    /// </summary>
    protected bool lockJump;
    protected bool lockAttack;

    protected InputManager inputManager;
    protected Rigidbody2D body2D;
    /// <summary>
    /// Handle of the pending timed return to Dynamic; null means either nothing is pending or the
    /// body is held kinematic indefinitely (-1).
    /// </summary>
    Coroutine RigidbodyDynamicCoroutine;
    Coroutine AnimatorSpeed1Coroutine;
    /// <summary>
    /// False while any CtrlFalse lock is active; Update then skips input and stops writing
    /// velocity, so the body is left to physics and other code.
    /// </summary>
    bool control = true;
    /// <summary>
    /// Set through TimeScale1; false also suspends input handling in Update.
    /// </summary>
    bool timeScale1 = true;
    /// <summary>
    /// True from the start of an Abysm rescue until Iggy(false), so further Abysm calls during that
    /// time are ignored.
    /// </summary>
    bool iggying;
    /// <summary>
    /// -1 means no timed lock is running; a positive value counts down in ControlTimer and hands
    /// control back when it runs out.
    /// </summary>
    [SerializeField] float controlFalseTimer = -1;

    public override void Awake()
    {
        // Max HP and MP upgrades picked up in earlier runs (20 each, as Items gives them), raised
        // before Unit.Awake runs Upgrade and fills HP.
        PlayerData playerData = ReadAllText.PlayerData();
        GainMaximumHp(20 * playerData.MaxHpUp);
        playerMP.GainMaximumMp(20 * playerData.MaxMpUp);

        base.Awake();

        // Requires a GameObject named Control that carries an InputManager in the scene.
        inputManager = GameObject.Find("Control").GetComponent<InputManager>();
        body2D = GetComponent<Rigidbody2D>();
        groundSfx = Resources.Load<AudioClip>("Audio/ground");
        freeJump = ReadAllText.Options().FreeJump;
    }

    public override void Update()
    {
        base.Update();

        // Timers and ground state are refreshed before input is read, so this frame's jump sees
        // the current grounded flag and grace window.
        ControlTimer();

        Ground();

        Grace();

        if (control && timeScale1)
        {
            HorizontalMovement();
            VerticalMovement();

            //AButton更新在VerticalMovement()

            if (inputManager.BButton == InputManager.ButtonStates.ButtonDown)
            {
                BButtonDown();
            }

            if (inputManager.BButton == InputManager.ButtonStates.ButtonUp)
            {
                BButtonUp();
            }

            if (inputManager.CButton == InputManager.ButtonStates.ButtonDown)
            {
                CButtonDown();
            }

            // Velocity is written only while input is handled; while locked, whatever physics or
            // other code set on the body stays in place.
            body2D.velocity = new Vector2(vx, vy);
        }

        SetFloatVertical(body2D.velocity.y);
        // Counts down and then snaps to exactly 0, which the == 0 checks in the attack and air
        // jump methods rely on.
        if (attackTimer > 0) attackTimer -= Time.deltaTime;
        else attackTimer = 0;
    }

    void ControlTimer()
    {
        // Example: CtrlFalse(0.5) sets the timer to 0.5; after about 0.5 s of frames it reaches 0
        // or below, is reset to -1, and CtrlTrue runs once.
        if (controlFalseTimer == -1) return;
        else if (controlFalseTimer > 0) controlFalseTimer -= Time.deltaTime;
        else { controlFalseTimer = -1; CtrlTrue(); }
    }

    void Ground()
    {
        // The player counts as grounded if either line from the pivot to the two groundCheck
        // points hits the Platforms layer, so groundCheck needs at least two entries.
        grounded = Physics2D.Linecast(transform.position, groundCheck[0].position, 1 << LayerMask.NameToLayer("Platforms")) ||
            Physics2D.Linecast(transform.position, groundCheck[1].position, 1 << LayerMask.NameToLayer("Platforms"));
        SetBoolGrounded(grounded);

        // Runs only on the landing frame (not grounded last frame, grounded now): it refills air
        // jumps, fires the landing effect and plays the landing sound.
        if (grounded && !preGrounded)
        {

            curAirJumpTime = airJumpTimes;
            gunnerGround.Fire(true);
            PersistentSingleton<SoundManager>.Instance.PlaySE(groundSfx, transform.position);
        }

        preGrounded = grounded;
    }

    void Grace()
    {
        // Held at 0.1 while grounded, so after walking off a ledge a jump is still accepted for
        // about 0.1 s.
        if (grounded) graceTimer = graceJumpTime;
        else graceTimer -= Time.deltaTime;
    }

    protected virtual void HorizontalMovement()
    {
        if (lockHorizontalMove)
        {
            vx = 0;
            return;
        }

        // Left is checked first, so holding both arrows moves the player left.
        if (inputManager.ArrowLeft == InputManager.ButtonStates.ButtonPressed)
        {
            if (lockTurn && isFacingRight) return;

            MoveAnim(1);
            // When vx1 is set, a fixed speed of 2 replaces moveSpeed.
            if (vx1) vx = -2;
            else vx = moveSpeed * -1;
        }
        else if (inputManager.ArrowRight == InputManager.ButtonStates.ButtonPressed)
        {
            if (lockTurn && !isFacingRight) return;

            MoveAnim(2);
            if (vx1) vx = 2;
            else vx = moveSpeed;
        }
        else
        {
            vx = 0;
            MoveAnim(0);
        }
    }

    /// <summary>
    /// 0 stops the move animation; 1 and 2 set moving and face left or right by rotating the
    /// transform 180 or 0 degrees around Y; any other value does nothing.
    /// </summary>
    protected virtual void MoveAnim(int i)
    {
        switch (i)
        {
            default: break;
            case 0: moving = false; SetFloatMove(0); break;
            case 1: moving = true; SetFloatMove(1); transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0)); isFacingRight = false; break;
            case 2: moving = true; SetFloatMove(1); transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0)); isFacingRight = true; break;
        }




    }

    protected virtual void VerticalMovement()
    {
        vy = body2D.velocity.y;
        if (!lockJump)
        {
            if (inputManager.AButton == InputManager.ButtonStates.ButtonDown)
            {
                // A ground jump happens when grounded or still inside the grace window; otherwise
                // an air jump happens if any remain.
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

                // Releasing A while rising cuts the speed in bands: for example vy 18 becomes 5,
                // 14 becomes 3, 10 becomes 1 and 4 becomes 0; falling speed is left alone.
                if (vy > 16.7f) vy = 5;
                else if (vy > 12.6f) vy = 3;
                else if (vy > 6.3f) vy = 1;
                else if (vy > 0) vy = 0;

            }
        }

        // Caps falling speed at 20 units per second downward.
        if (vy < -20) vy = -20;
    }

    /// <summary>
    /// Sets vertical velocity directly; VerticalMovement seeds vy from the body, so the new speed
    /// carries into the next frame.
    /// </summary>
    public void Jumper(float y)
    {
        // Ignored once the player is dead.
        if (CurrentHP <= 0) return;

        body2D.velocity = new Vector2(body2D.velocity.x, y);
    }

    public void SetFacingRight(bool b)
    {
        if (b)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            isFacingRight = true;
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            isFacingRight = false;
        }
    }

    protected virtual void JumpJump()
    {
        // Shares attackTimer with attacks, so an air jump is refused during any attack cooldown
        // and itself starts attackSpeed[3]; attackSpeed therefore needs at least four entries.
        if (attackTimer == 0)
        {
            SetTriggerJumpJump();
            if (audioJumpJump.Length != 0)
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioJumpJump[Random.Range(0, audioJumpJump.Length)]);
            vy = airJumpVelocity;
            // Refilled on the next landing in Ground.
            curAirJumpTime--;

            if (playerStand != null) playerStand.SetTriggerJumpJump(isFacingRight);
            attackTimer = attackSpeed[3];
        }
    }

    void BButtonDown()
    {
        // Ground state picks the attack: Attack when grounded, JumpAttack when airborne.
        if (grounded) Attack();
        else JumpAttack();
    }

    protected virtual void Attack()
    {
        if (attackTimer == 0)
        {
            // While moving, the move attack only triggers the stand and a sound and uses
            // attackSpeed[1]; while standing, the player's own Attack animation also plays and
            // attackSpeed[0] is used.
            if (moving)
            {
                //move attack
                if (audioMoveAttack.Length != 0)
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioMoveAttack[Random.Range(0, audioMoveAttack.Length)]);

                if (playerStand != null)
                {
                    playerStand.SetTriggerMoveAttack(isFacingRight);
                }
                attackTimer = attackSpeed[1];
            }
            else
            {
                //attack
                SetTriggerAttack();
                if (audioAttack.Length != 0)
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioAttack[Random.Range(0, audioAttack.Length)]);

                if (playerStand != null)
                {
                    playerStand.SetTriggerAttack(isFacingRight);
                }
                attackTimer = attackSpeed[0];
            }
        }
    }

    protected virtual void JumpAttack()
    {
        if (attackTimer == 0)
        {
            SetTriggerJumpAttack();
            if (audioJumpAttack != null && audioJumpAttack.Length != 0)
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioJumpAttack[Random.Range(0, audioJumpAttack.Length)]);

            if (playerStand != null)
            {
                playerStand.SetTriggerJumpAttack(isFacingRight);
            }
            attackTimer = attackSpeed[2];
        }
    }

    protected virtual void BButtonUp()
    {
    }

    void CButtonDown()
    {
        CharSkill();
    }

    protected virtual void CharSkill()
    {
    }

    /// <summary>
    /// Freezes the player for dur seconds: no input, a kinematic body with zero velocity, a paused
    /// animator and stopped MP regeneration, each restored by its own timer.
    /// </summary>
    public void BeTheWorld(float dur)
    {
        CtrlFalse(dur);
        RigidbodyKinematic(dur);
        RigidbodyVelocity0();
        AnimatorSpeed0(dur);
        MpSetRegeningF(dur);
    }

    void CtrlTrue()
    {
        // After Victory sets gameover this does nothing, so control stays off.
        if (charState == CharState.normal)
        {
            if (CurrentHP > 0) SetTriggerIdle();
            control = true;
        }
    }

    public virtual void CtrlFalse(float dur)
    {
        // Example: with control on, CtrlFalse(2) sets the timer to 2; a CtrlFalse(1) made 0.5 s
        // later leaves the remaining 1.5; a CtrlFalse(-1) replaces it and holds until CtrlTrue is
        // called.
        RigidbodyVelocity0();
        // -1 locks control until CtrlTrue is called directly; otherwise only a longer lock
        // replaces the current one, and a -1 lock (control already false) stays as it is.
        if (dur == -1) controlFalseTimer = dur;
        else if (dur > controlFalseTimer && (control || controlFalseTimer != -1)) controlFalseTimer = dur;
        control = false;
    }

    public void PlayDamageSE(int dmg)
    {
        // Hits above 15 damage use the large-damage clips through PlayPlayerAudio; otherwise, or
        // when that list is empty, a normal clip plays through PlayPlayerAudioInter.
        if (dmg > 15 && audioDamageL.Length != 0)
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioDamageL[Random.Range(0, audioDamageL.Length)]);
        else if (audioDamage.Length != 0)
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudioInter(audioDamage[Random.Range(0, audioDamage.Length)]);
    }

    public void RigidbodyKinematic(float dur)
    {
        // A timed call leaves a -1 one (kinematic, no timed restore pending) as it is.
        if (dur != -1 && body2D.bodyType == RigidbodyType2D.Kinematic && RigidbodyDynamicCoroutine == null) return;
        body2D.bodyType = RigidbodyType2D.Kinematic;
        // -1 leaves the body kinematic until RigidbodyDynamic is called directly; any new call
        // cancels the pending timed one.
        if (RigidbodyDynamicCoroutine != null) StopCoroutine(RigidbodyDynamicCoroutine);
        RigidbodyDynamicCoroutine = null;
        if (dur != -1)
        {
            RigidbodyDynamicCoroutine = StartCoroutine(RigidbodyDynamic(dur));
        }
    }

    IEnumerator RigidbodyDynamic(float dur)
    {
        yield return new WaitForSeconds(dur);
        // Clears the handle before restoring, so RigidbodyKinematic no longer treats a timed
        // restore as pending.
        RigidbodyDynamicCoroutine = null;
        RigidbodyDynamic();
    }

    void RigidbodyDynamic()
    {
        body2D.bodyType = RigidbodyType2D.Dynamic;
    }

    public void RigidbodyVelocity0()
    {
        body2D.velocity = new Vector2(0, 0);
    }

    public void AnimatorSpeed0(float dur)
    {
        // Unlike RigidbodyKinematic, this has no indefinite mode; every call schedules a return to
        // speed 1 after dur seconds.
        animator.speed = 0;
        // A new freeze replaces the pending restore, as RigidbodyKinematic does.
        if (AnimatorSpeed1Coroutine != null) StopCoroutine(AnimatorSpeed1Coroutine);
        AnimatorSpeed1Coroutine = StartCoroutine(AnimatorSpeed1(dur));
    }

    IEnumerator AnimatorSpeed1(float dur)
    {
        yield return new WaitForSeconds(dur);
        animator.speed = 1;
    }

    public void Offset(Vector2 v2)
    {
        transform.position = new Vector2(transform.position.x + v2.x, transform.position.y + v2.y);
    }

    public void RigidbodyVelocityV2(Vector2 v2)
    {
        body2D.velocity = v2;
    }

    /// <summary>
    /// Values are in the order the AnimDamage1 summary lists them; none plays no animation.
    /// </summary>
    public enum AnimDmg
    {
        damage,
        none,
        damage1,
    }
    /// <summary> 0:damage,1:none,2:damage1 </summary>
    public void AnimDamage1(AnimDmg animDmg)
    {
        switch (animDmg)
        {
            default: break;
            case AnimDmg.damage:
                SetTriggerDamage();
                break;
            case AnimDmg.damage1:
                SetTriggerDamage1();
                break;
            case AnimDmg.none:
                break;
        }
    }

    public void Cutscene()
    {
        // Locks control for 3 seconds and stops the move animation, without touching the body or
        // the animator speed.
        CtrlFalse(3);
        SetFloatMove(0);
    }

    /// <summary>
    /// While false, Update skips input handling just as under a control lock, but no timer turns it
    /// back on.
    /// </summary>
    public void TimeScale1(bool time1)
    {
        timeScale1 = time1;
    }

    public void MpSetRegeningF(float dur)//MpSetRegening false for dur
    {
        MpSetRegening(false);
        // Each call starts its own restore timer, and no call cancels an earlier one.
        StartCoroutine(MpSetRegeningT(dur));
    }

    IEnumerator MpSetRegeningT(float dur)
    {
        yield return new WaitForSeconds(dur);
        MpSetRegening(true);
    }

    protected void MpSetRegening(bool b)
    {
        playerMP.SetRegening(b);
    }

    //Unit
    public override void GetDamagePlayer(bool unInvulnerable)
    {
        // When unInvulnerable is true, the sprite only flickers for 0.2 s; otherwise the player
        // becomes invulnerable and flickers for 1.25 s, and a coroutine ends the invulnerability
        // at the same moment.
        float dur;
        if (unInvulnerable) dur = 0.2f;
        else
        {
            dur = 1.25f;
            InvulnerableTrue(false);
            StartCoroutine(InvulnerableFalse(dur));
        }

        flickerCoroutine = StartCoroutine(FlickerSpriteRenderer(spriteRenderer, dur));
    }

    IEnumerator InvulnerableFalse(float delay)
    {
        yield return new WaitForSeconds(delay);
        base.InvulnerableFalse(false);
    }

    public override void Death()
    {
        base.Death();

        if (audioDeath.Length != 0)
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioDeath[Random.Range(0, audioDeath.Length)]);

        transform.position = new Vector2(transform.position.x, transform.position.y + 0.2f);
        SetTriggerDamage1();

        // An indefinite lock, so ControlTimer never restores control after death.
        CtrlFalse(-1);
        // Knocks the body back away from its facing, for example (-5, 15) when facing right;
        // RigidbodyDynamic comes first so the velocity takes effect even during a kinematic hold.
        float x = isFacingRight ? -5 : 5;
        RigidbodyDynamic();
        RigidbodyVelocityV2(new Vector2(x, 15));

        InvulnerableTrue(true);

        Singleton<LevelManager>.Instance.Lose();
    }

    public void Victory()
    {
        // Set before the lock so that no later CtrlTrue can hand control back.
        charState = CharState.gameover;
        SetTriggerVictory();

        // The perfect clip plays only at full HP and when that list has entries; otherwise the
        // normal victory clip plays.
        if (CurrentHP == MaximumHP && audioVictoryPerfect.Length != 0)
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioVictoryPerfect[Random.Range(0, audioVictoryPerfect.Length)]);
        else if (audioVictory.Length != 0)
            PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioVictory[Random.Range(0, audioVictory.Length)]);

        CtrlFalse(-1);
    }

    /// <summary>
    /// true locks control and holds the body kinematic indefinitely through AnimationSpellEnter;
    /// false releases both.
    /// </summary>
    public void AnimationSpell(bool enter)
    {
        if (enter) AnimationSpellEnter();
        else
        {
            CtrlTrue();
            RigidbodyDynamic();
        }
    }

    protected virtual void AnimationSpellEnter()
    {
        CtrlFalse(-1);
        RigidbodyKinematic(-1);
    }


    //-------------------------

    /// <summary>0塔1胤</summary>
    public void Abysm(Transform v2)
    {
        if (CurrentHP <= 0) return;

        if (iggying) return;

        int abysmType = Singleton<AbysmManager>.Instance.GetAbysmType();

        // With no rescues left (GetAbysmTimes returns 0), UpdataHPdeath is called whatever the
        // type.
        if (Singleton<AbysmManager>.Instance.GetAbysmTimes() == 0)
        {
            UpdataHPdeath();
            return;
        }
        //塔
        else if (abysmType == 0)
        {
            // Type 0 rescues jot, kak, pol and avd; every other character goes to UpdataHPdeath.
            if (charName == CharName.jot || charName == CharName.kak || charName == CharName.pol || charName == CharName.avd)
            {
                // iggying is set before the hand-off to AbysmManager, so repeated calls are
                // ignored until Iggy(false).
                iggying = true;
                Singleton<AbysmManager>.Instance.IggyIng(v2, this);
                Iggy(true);
            }
            else UpdataHPdeath();
        }
        //胤
        else if (abysmType == 1 && charName == CharName.gac)
        {
            // Type 1 rescues only gac; a type other than 0 or 1 leaves the player untouched.
            iggying = true;
            Singleton<AbysmManager>.Instance.IggyIng(v2, this);
            Iggy(true);
        }
        else if (abysmType == 1) UpdataHPdeath();
    }

    public void Iggy(bool enter)
    {
        // Enter holds the player indefinitely: control off, kinematic body, invulnerable, damage
        // animation. Exit undoes each of these, clears iggying and returns to idle.
        if (enter)
        {
            CtrlFalse(-1);
            RigidbodyKinematic(-1);
            InvulnerableTrue(true);
            SetTriggerDamage();
        }
        else
        {
            iggying = false;
            CtrlTrue();
            RigidbodyDynamic();
            base.InvulnerableFalse(true);
            SetTriggerIdle();
        }
    }

    //-------------------------20220522
    public virtual void StateIdle()
    {

    }

    public void AnimDamage1_v22()
    {
        float x;
        // Keeps the horizontal direction of travel: an x velocity above 1 gives (8, 8), below -1
        // gives (-8, 8), and anything else gives (0, 8).
        if (body2D.velocity.x > 1) x = 8;
        else if (body2D.velocity.x < -1) x = -8;
        else x = 0;

        RigidbodyVelocityV2(new Vector2(x, 8));
    }

    public void AnimDamage1_v0()
    {
        RigidbodyVelocity0();
    }

    public virtual void PointsAdd(int p)
    {
    }

    /// <summary>
    /// Identifies the character; Abysm uses it to decide whether a fall is rescued.
    /// </summary>
    enum CharName
    {
        jot,
        kak,
        pol,
        avd,
        dio,
        tan,
        jln,
        jos,
        gac
    }

    enum CharState
    {
        normal,
        gameover,
    }
}
