/*
 * Base component for any unit with health. It loads sounds and materials, keeps HP clamped, shows
 * HP on an optional slider, regenerates it once a second and runs the damage, healing and death
 * sequence. Damageable decides whether a hit lands by applying death, invulnerability and shield
 * rules. GetDamage lowers HP, floats a number and then calls either Death or the GetDamageThen and
 * GetDamagePlayer hooks. Subclasses fill in virtual hooks such as Upgrade and Deathrattle. It also
 * freezes and resumes tagged scene objects, applies timed tint and speed changes, and wraps
 * animator parameter names.
 */
using System.Collections;
using UnityEngine;

public class Unit : MonoBehaviour
{
	public bool isFacingRight = true;

	[Header("Health")]
	public int MaximumHP;
    public int CurrentHP;
    public UISlider hpSlider;
	/// <summary>
	/// Invulnerable blocks hits unless a hit ignores it. InvulnerableEver latches it so that
	/// InvulnerableFalse(false) cannot clear it.
	/// </summary>
	protected bool Invulnerable;
    protected bool InvulnerableEver;
    public bool hideFloatImg;
    protected AudioClip damageSfx;

    private readonly WaitForSeconds waitForDelayFill = new WaitForSeconds(0.05f);
    private Material whiteDefault;
    private Material materialDefault;
    [SerializeField] protected int hpRegen;
    /// <summary>
    /// Seconds until the next regen tick; because it starts at 0, the first tick happens at once.
    /// </summary>
    private float timer;

    [Header("Defense")]
    public bool shield;
    public bool facingShield;
    [SerializeField] protected AudioClip shieldSfx;

    [Header("Movement")]
	[SerializeField] protected float moveSpeed;
	/// <summary>
	/// Speed captured in Awake; SetMoveSpeed scales from it and later restores it.
	/// </summary>
	protected float initMoveSpeed;

    [Header("System")]
    public System.Collections.Generic.List<TilemapTrigger> ud;
    private bool tileUnitsDeath;
    protected SpriteRenderer spriteRenderer;
    protected Animator animator;
    protected BoxCollider2D boxCollider2D;
    protected bool getDamageTrigger;
    protected Coroutine flickerCoroutine;
    /// <summary>
    /// Cooldown length that Spell0CD waits; spell0CD is true while the spell is ready.
    /// </summary>
    protected WaitForSeconds WaitForSecondsSpell0CD;
    protected bool spell0CD = true;

    public virtual void Awake()
	{
        // Only player-tagged units run Upgrade; other units also get the shield sound. Upgrade
        // runs before CurrentHP is set to MaximumHP, so any change it makes to MaximumHP is
        // included when HP is filled and the slider is set.
        if (gameObject.tag == "Player")
            {
                damageSfx = Resources.Load<AudioClip>("Audio/damagePlayer");
                Upgrade();                
            }
        else
            {
				damageSfx = Resources.Load<AudioClip>("Audio/damageEnemy");
                shieldSfx = Resources.Load<AudioClip>("Audio/shield");
            }

        CurrentHP = MaximumHP;
        if (hpSlider != null)
            {
                hpSlider.UpdateMaxValue(MaximumHP);
                hpSlider.UpdateValue(CurrentHP);
            }
        whiteDefault = Resources.Load<Material>("Material/White");
        materialDefault = Resources.Load<Material>("Material/Default");

        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
		boxCollider2D = GetComponent<BoxCollider2D>();
		// Taken after serialized values load, so the base speed is the one set on the object.
		initMoveSpeed = moveSpeed;
	}

    protected virtual void Upgrade(){}

    public virtual void Update()
    {
        // Regen stops at 0 HP, so a dead unit is not brought back.
        if(hpRegen > 0 && CurrentHP > 0)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                return;
            }
            // One tick per second; with hpRegen 2, a unit gains 2 HP each second up to MaximumHP.
            timer = 1;
            UpdataHP(hpRegen);
        }
    }
    /// <summary>
    /// Returns whether a hit should land, checking in order: already dead, then invulnerable unless
    /// ignored, then shields unless ignored. A shield block plays the shield sound. The damage
    /// value is not read here.
    /// </summary>
    public virtual bool Damageable(Vector2 attackerV2, bool ignoreShield, bool ignoreInvulnerable, int damage)
    {
        if (CurrentHP <= 0)
        {
            return false;
        }

        if (!ignoreInvulnerable && Invulnerable)
        {
            return false;
        }

        if (!ignoreShield)
        {
            if (shield)
            {
                PlaySeShield();
                return false;
            }

            if (facingShield)
            {
                // Blocks an attacker in front. Facing right at x 0, an attacker at x 3 is blocked
                // while one at x -3 gets through. An attacker at exactly the same x is never
                // blocked by the facing shield.
                if (isFacingRight && attackerV2.x > transform.position.x)
                {
                    PlaySeShield();                    
                    return false;                                        
                }
                if (!isFacingRight && attackerV2.x < transform.position.x)
                {
                    PlaySeShield();
                    return false;
                }
            }
        }

        return true;
    }

    protected void PlaySeShield()
    {
        if (shieldSfx != null)
            {
                PersistentSingleton<SoundManager>.Instance.PlaySE(shieldSfx, transform.position);
            }
    }

    /// <summary>
    /// The base ignores the attacker position; overrides can use it.
    /// </summary>
    public virtual void GetDamage(Vector2 attackerV2, int attack, bool UnInvulnerable, bool hideNum)
    {
        GetDamageBase( attack, UnInvulnerable, hideNum);
    }

    /// <summary>
    /// HP is lowered before the death check, and the hooks run only when the unit survives. attack
    /// is negated, so a positive damage value lowers HP.
    /// </summary>
    protected void GetDamageBase(int attack, bool UnInvulnerable, bool hideNum)
    {
        if (damageSfx != null)
        {
            PersistentSingleton<SoundManager>.Instance.PlaySE(damageSfx, transform.position);
        }

        UpdataHP(attack * -1);

        if (!hideNum)
        {
            FloatNumber(attack*-1);
        }

        if (CurrentHP <= 0)
        {   
            Death();
        }
        else
        {
            GetDamageThen();
            GetDamagePlayer(UnInvulnerable);
        }
    }

    public virtual void GetDamageThen()
    {
        
    }

    public virtual void GetDamagePlayer(bool unInvulnerable)
    {
        
    }

    /// <summary>
    /// Alternates the white and default materials every 0.05 seconds until the duration passes,
    /// then leaves the default material; 0.5 seconds gives about five flashes. A null renderer ends
    /// the coroutine at once.
    /// </summary>
    public IEnumerator FlickerSpriteRenderer(SpriteRenderer sr, float flickerDuration)
    {
        if (sr != null)
        {
            float flickerStop = Time.time + flickerDuration;
            while (Time.time < flickerStop)
            {
                sr.material = whiteDefault;
                yield return waitForDelayFill;
                sr.material = materialDefault;
                yield return waitForDelayFill;
            }
            sr.material = materialDefault;
        }
    }

    /// <summary>
    /// Adds amount, positive or negative, then clamps HP to 0..MaximumHP. With 10 of 12 HP, adding
    /// 5 gives 12.
    /// </summary>
    public void UpdataHP(int amount)
	{
		CurrentHP += amount;
		CurrentHP = Mathf.Clamp(CurrentHP, 0, MaximumHP);
        if (hpSlider != null)
        {
            hpSlider.UpdateValue(CurrentHP);

        }
    }

    /// <summary>
    /// Raises the maximum only; UpdataHPmax shows it on the bar.
    /// </summary>
    public void GainMaximumHp(int amount)
    {
        MaximumHP += amount;
    }

    public void UpdataHPmax()
    {
        if (hpSlider != null)
        {
            hpSlider.UpdateMaxValue(MaximumHP);
            hpSlider.UpdateValue(CurrentHP);
        }
    }

    /// <summary>
    /// HP gain is clamped by UpdataHP, but the floating number shows the requested amount, not the
    /// amount actually gained.
    /// </summary>
    public void Heal(int num)
    {
        UpdataHP(num);
        FloatNumber(num);
    }

    public void UpdataHPdeath()
    {
        // The large negative amount clamps HP to 0 before Death runs.
        UpdataHP(-10000);
        Death();
    }

	/// <summary>
	/// Gains use style 2. Losses are shown as a positive number, using style 1 on layer 9 and style
	/// 0 on any other layer.
	/// </summary>
	private void FloatNumber(int num)
	{
        if(!hideFloatImg)
        {
            if (num > 0)
            {
                Singleton<FloatImg>.Instance.FloatNumber(transform.position, 2, num);
            }
            else
            {                
                int i = 0;
                if(gameObject.layer == 9)
                {
                    i = 1;
                }
                else if(gameObject.layer == 10)
                {
                    i = 0;
                }
                Singleton<FloatImg>.Instance.FloatNumber(transform.position, i, num * -1);
            }
        }
    }

    /// <summary>
    /// Runs the Deathrattle hook, stops a running flicker and restores the default material, then
    /// notifies the registered tilemap triggers.
    /// </summary>
    public virtual void Death()
	{
        CurrentHP = 0;
        Deathrattle();
        if (flickerCoroutine != null)
        {
            StopCoroutine(flickerCoroutine);
            spriteRenderer.material = materialDefault;
        }
        if (tileUnitsDeath)
        {
            for (int i = 0; i < ud.Count; i++)
            {
                ud[i].UnitDeath();
            }
        }
    }

    public virtual void Deathrattle()
	{
		
	}

    /// <summary>
    /// Marks the spell unavailable for the time held in WaitForSecondsSpell0CD, then marks it ready
    /// again.
    /// </summary>
    protected IEnumerator Spell0CD()
    {
        spell0CD = false;
        yield return WaitForSecondsSpell0CD;
        spell0CD = true;
    }

    public void InvulnerableTrue(bool ever)
    {
        // ever also latches invulnerability, so a later InvulnerableFalse(false) leaves the unit
        // invulnerable; only InvulnerableFalse(true) clears the latch.
        if(ever)
        {
            InvulnerableEver = true;
        }
        Invulnerable = true;
    }

    public void InvulnerableFalse(bool ever)
    {
        if (ever)
        {
            InvulnerableEver = false;
        }
        if (InvulnerableEver)
        {
            return;
        }
        Invulnerable = false;
    }
    
    public void SetUnitsDeath(TilemapTrigger u)
    {
        tileUnitsDeath = true;
        ud.Add(u);
    }

    /// <summary>
    /// True when v2 lies on the side the unit faces. When facing right, a point at the same x
    /// counts as in front; when facing left, it does not.
    /// </summary>
    protected bool IsFacingV2(Vector2 v2)
    {
        if (isFacingRight)
        {
            if(this.transform.position.x> v2.x)
            {
                return false;
            }
            return true;
        }
        else 
        {
            if (this.transform.position.x > v2.x)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Straight-line distance over both axes, never negative.
    /// </summary>
    protected float DistanceAbsXY(Vector2 vector2)
    {
        return Vector2.Distance(vector2, transform.position);
    }

    /// <summary>
    /// Horizontal gap only, ignoring height.
    /// </summary>
    protected float DistanceAbsX(Vector2 vector2)
    {
        return Mathf.Abs(vector2.x - transform.position.x);
    }

    /// <summary>
    /// Freezes the scene. Animators on Doodads, TheWorldAnim and AI objects stop, moving platforms
    /// halt, AI actions are switched off, and bullets and environment objects get their own
    /// TheWorld call. Every Doodads, TheWorldAnim, MovingPlatform, AI and Environment object needs
    /// the matching component, since only bullets and AI animators are null-checked here.
    /// </summary>
    public void TheWorld()
    {
        GameObject[] gs;

        gs = GameObject.FindGameObjectsWithTag("Doodads");
        foreach(GameObject go in gs)
        {
            go.GetComponent<Animator>().speed = 0;
        }

        gs = GameObject.FindGameObjectsWithTag("TheWorldAnim");
        foreach (GameObject go in gs)
        {
            go.GetComponent<Animator>().speed = 0;
        }

        gs = GameObject.FindGameObjectsWithTag("MovingPlatform");
        foreach (GameObject go in gs)
        {
            go.GetComponent<MovingPlatform>().SetSpeedTo0();
        }

        gs = GameObject.FindGameObjectsWithTag("AI");
        foreach (GameObject go in gs)
        {
            go.GetComponent<AI>().DecActionFalse();
            if( go.GetComponent<Animator>() != null)
            {
                go.GetComponent<Animator>().speed = 0;
            }
        }

        gs = GameObject.FindGameObjectsWithTag("Bullet");
        foreach (GameObject go in gs)
        {
            if(go.GetComponent<Bullet>() != null)
            {
                go.GetComponent<Bullet>().TheWorld();
            }
            
        }

        gs = GameObject.FindGameObjectsWithTag("Environment");
        foreach(GameObject go in gs)
        {
            go.GetComponent<Environment>().TheWorld();
        }
    }

    /// <summary>
    /// Undoes TheWorld step by step: animator speed goes back to 1, platforms return to their
    /// initial speed, AI actions are switched back on, and bullets and environment objects get
    /// TheWorldExit.
    /// </summary>
    public void TheWorldExit()
    {
        GameObject[] gs;

        gs = GameObject.FindGameObjectsWithTag("Doodads");
        foreach (GameObject go in gs)
        {
            go.GetComponent<Animator>().speed = 1;
        }

        gs = GameObject.FindGameObjectsWithTag("TheWorldAnim");
        foreach (GameObject go in gs)
        {
            go.GetComponent<Animator>().speed = 1;
        }

        gs = GameObject.FindGameObjectsWithTag("MovingPlatform");
        foreach (GameObject go in gs)
        {
            go.GetComponent<MovingPlatform>().SetSpeedToInit();
        }

        gs = GameObject.FindGameObjectsWithTag("AI");
        foreach (GameObject go in gs)
        {
            go.GetComponent<AI>().DecActionTrue();
            if (go.GetComponent<Animator>() != null)
            {
                go.GetComponent<Animator>().speed = 1;
            }
        }

        gs = GameObject.FindGameObjectsWithTag("Bullet");
        foreach (GameObject go in gs)
        {
            if (go.GetComponent<Bullet>() != null)
            {
                go.GetComponent<Bullet>().TheWorldExit();
            }
        }

        gs = GameObject.FindGameObjectsWithTag("Environment");
        foreach (GameObject go in gs)
        {
            go.GetComponent<Environment>().TheWorldExit();
        }
    }

    protected void CameraShake(float duration, float strength)
	{
		Singleton<CameraController>.Instance.CameraShake(duration, strength);
	}

    /// <summary>
    /// Applies one of two fixed tints for dur seconds; any other value keeps the current color but
    /// still schedules the reset to white. A new call cancels the pending reset, so only the latest
    /// duration counts.
    /// </summary>
    public void SetSpriteColor(int i, float dur)
    {
        switch(i)
        {
            case 1: 
            spriteRenderer.color = new Color32(160, 255, 240, 255);
            break;
            case 2: 
            spriteRenderer.color = new Color32(255, 160, 0, 255);
            break;
        }

        if(spriteColorCoroutine != null)
        {
            StopCoroutine(spriteColorCoroutine);
        }
        spriteColorCoroutine = StartCoroutine(ReColor(dur));
    }

    private Coroutine spriteColorCoroutine;
    IEnumerator ReColor(float dur)
    {
        yield return new WaitForSeconds(dur);
        spriteRenderer.color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Scales from the base speed rather than the current one, so effects do not stack. A base of 4
    /// with mult 0.5 gives 2 however often it is called, and the newest call's timer decides when 4
    /// returns.
    /// </summary>
    public void SetMoveSpeed(float mult, float dur)
    {
        moveSpeed = initMoveSpeed * mult;

        if(moveSpeedCoroutine != null)
        {
            StopCoroutine(moveSpeedCoroutine);
        }
        moveSpeedCoroutine = StartCoroutine(ReMoveSpeed(dur));
    }

    private Coroutine moveSpeedCoroutine;
    IEnumerator ReMoveSpeed(float dur)
    {
        yield return new WaitForSeconds(dur);
        moveSpeed = initMoveSpeed;
    }

    /// <summary>
    /// Each wrapper sets one animator parameter by a fixed name, so the controller needs parameters
    /// with exactly these names and types.
    /// </summary>
    protected void SetBoolGrounded(bool b)
    {animator.SetBool ("Grounded", b);}

    protected void SetIntegerCombo(int i)
    {animator.SetInteger ("Combo", i);}

    protected void SetFloatMove(float f)
    {animator.SetFloat ("Move", f);}

    protected void SetFloatVertical(float f)
    {animator.SetFloat ("Vertical", f);}

    protected void SetFloatWeapon(float f)
    {animator.SetFloat ("Weapon", f);}

    protected void SetFloatSkin(float f)
    {animator.SetFloat ("Skin", f);}

    protected void SetTriggerVictory()
    {animator.SetTrigger ("Victory");}

    protected void SetTriggerIntro()
    {animator.SetTrigger ("Intro");}

        protected void SetTriggerIntro1()
        {animator.SetTrigger ("Intro1");}

        protected void SetTriggerIntro2()
        {animator.SetTrigger ("Intro2");}

    protected void SetTriggerDamage()
    {animator.SetTrigger ("Damage");}

        protected void SetTriggerDamage1()
        {animator.SetTrigger ("Damage1");}

    protected void SetTriggerDeath()
    {animator.SetTrigger ("Death");}

    protected void SetTriggerIdle()
    {animator.SetTrigger ("Idle");}

    protected void SetTriggerRoll()
    {animator.SetTrigger ("Roll");}

        protected void SetTriggerRoll1()
        {animator.SetTrigger ("Roll1");}

    protected void SetFloatState(float f)
    {animator.SetFloat ("State", f+0);}

    protected void SetTriggerMove()
    {animator.SetTrigger ("Move");}

        protected void SetTriggerMove1()
        {animator.SetTrigger ("Move1");}

        protected void SetTriggerMove2()
        {animator.SetTrigger ("Move2");}

    protected void SetTriggerDash()
    {animator.SetTrigger ("Dash");}

        protected void SetTriggerDash1()
        {animator.SetTrigger ("Dash1");}

    protected void SetTriggerJump()
    {animator.SetTrigger ("Jump");}

        protected void SetTriggerJump1()
        {animator.SetTrigger ("Jump1");}

        protected void SetTriggerJump2()
        {animator.SetTrigger ("Jump2");}

    protected void SetTriggerFall()
    {animator.SetTrigger ("Fall");}

    protected void SetTriggerFly()
    {animator.SetTrigger ("Fly");}

    protected void SetTriggerGround()
    {animator.SetTrigger ("Ground");}

    protected void SetTriggerAttack()
    {animator.SetTrigger ("Attack");}

        protected void SetTriggerAttack1()
        {animator.SetTrigger ("Attack1");}

        protected void SetTriggerAttack2()
        {animator.SetTrigger ("Attack2");}

        protected void SetTriggerAttack3()
        {animator.SetTrigger ("Attack3");}

        protected void SetTriggerAttack4()
        {animator.SetTrigger ("Attack4");}

    protected void SetTriggerMoveAttack()
    {animator.SetTrigger ("MoveAttack");}
            
        protected void SetTriggerMoveAttack1()
        {animator.SetTrigger ("MoveAttack1");}

        protected void SetTriggerMoveAttack2()
        {animator.SetTrigger ("MoveAttack2");}

        protected void SetTriggerMoveAttack3()
        {animator.SetTrigger ("MoveAttack3");}

    protected void SetTriggerJumpAttack()
    {animator.SetTrigger ("JumpAttack");}

        protected void SetTriggerJumpAttack1()
        {animator.SetTrigger ("JumpAttack1");}

        protected void SetTriggerJumpAttack2()
        {animator.SetTrigger ("JumpAttack2");}

        protected void SetTriggerJumpAttack3()
        {animator.SetTrigger ("JumpAttack3");}

    protected void SetTriggerJumpJump()
    {animator.SetTrigger ("JumpJump");}

        protected void SetTriggerJumpJump1()
        {animator.SetTrigger ("JumpJump1");}

        protected void SetTriggerJumpJump2()
        {animator.SetTrigger ("JumpJump2");}

        protected void SetTriggerJumpJump3()
        {animator.SetTrigger ("JumpJump3");}

    protected void SetTriggerFire()
    {animator.SetTrigger ("Fire");}

    protected void SetTriggerJumpFire()
    {animator.SetTrigger ("JumpFire");}
    
    protected void SetTriggerSlam()
    {animator.SetTrigger ("Slam");}

    protected void SetTriggerGuard()
    {animator.SetTrigger ("Guard");}

        protected void SetTriggerGuard1()
        {animator.SetTrigger ("Guard1");}

    protected void SetTriggerSpell()
    {animator.SetTrigger ("Spell");}

        protected void SetTriggerSpell_1()
        {animator.SetTrigger ("Spell_1");}

        protected void SetTriggerSpell1()
        {animator.SetTrigger ("Spell1");}

        protected void SetTriggerSpell2()
        {animator.SetTrigger ("Spell2");}

    protected void SetTriggerCombo()
    {animator.SetTrigger ("Combo");}

    /// <summary>
    /// Clears every trigger that is still set, so triggers queued earlier do not fire later;
    /// GetBool reads whether a trigger is pending.
    /// </summary>
    public void ResetAllTriggers()
    {
        foreach (AnimatorControllerParameter param in animator.parameters)
        {
            if (param.type == AnimatorControllerParameterType.Trigger)
            {
                string triggerName = param.name;

                if (animator.GetBool(triggerName))
                {
                    animator.ResetTrigger(triggerName);
                }
            }
        }
    }
}
