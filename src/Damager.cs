/*
 * Deals area damage every frame from a box centred on this object. Each newly overlapping collider
 * is recorded, so a target that stays inside is hit only once until the list is cleared. Units on
 * the Player1 or Player2 layers can take damage, colour, speed, stun, knockback, animation, buff
 * and hit effects. Hits on objects tagged Part do no direct damage; instead the lowest part armour
 * is kept, and the part's body is hit once after the loop. Any frame with a new collider then runs
 * the pause, MP, death-animation and bullet components.
 */
using System.Collections.Generic;
using UnityEngine;

public class Damager : MonoBehaviour
{
    public Vector2 size;
    public LayerMask Layers;
    /// <summary>
    /// The fixed length of ten caps how many overlaps one frame can see, and colliders beyond that
    /// are not returned.
    /// </summary>
    readonly Collider2D[] m_OverlapResults = new Collider2D[10];
    /// <summary>
    /// Colliders already handled; cleared on enable, by BulletInit, by autoClearList, or by outside
    /// callers of ClearIgnoreList.
    /// </summary>
    List<Collider2D> _ignoredGameObjects = new List<Collider2D>();
    int hitCount;
    ContactFilter2D m_ContactFilter;
    Collider2D m_LastHit;

    public int damage = 1;
    public Transform attacker;

    //takedamage
    public bool thenAnimDeath;
    public bool autoClearList;

    //Damage
    [Header("Damage")]
    public bool ignoreShield;
    public bool ignoreInvulnerable;
    [SerializeField]
    private bool UnInvulnerable;
    [SerializeField]
    private bool UnFloatNumber;
    /// <summary>
    /// Also passed as the duration for the kinematic and animator-speed calls, not only for the
    /// stun.
    /// </summary>
    public float dur;

    //unit
    [Header("Unit")]
    [SerializeField]
    private int spriteColor;
    [SerializeField]
    private float spriteColorDur;
    [SerializeField]
    private float moveSpeedMult;
    [SerializeField]
    private float moveSpeedDur;

    //PlayerControl
    [Header("PlayerControl")]
    //SE
    [SerializeField]
    private bool UnPlayDamageSE;
    //clue
    public bool rigidbodyKinematic;
    public bool rigidbodyVelocity0;
    public bool animatorSpeed0;

    //Knockback 
    public Vector2 offset;
    public Vector2 knockback;
    //Animation
    public PlayerControl.AnimDmg anim;

    //component
    [Header("Comp")]
    [SerializeField]
    private DamagerBuff damagerBuff;
    [SerializeField]
    private DamagerCatch damagerCatch;
    [SerializeField]
    private DamagerDeathInstantiate damagerDeathInstantiate;
    [SerializeField]
    private DamagerHitEffect damagerHitEffect;
    [SerializeField]
    private DamagerHitPause damagerHitPause;
    [SerializeField]
    private DamagerMpToGive damagerMpToGive;
    [SerializeField]
    private BulletUnit bulletUnit;


    /// <summary>
    /// Per-target scratch fields that the helper methods read, valid only for the collider
    /// currently handled in Update's loop.
    /// </summary>
    PlayerControl playerControl;
    Unit unit;

    int aIPartArm;
    /// <summary>
    /// The initial 100 is replaced by damage whenever ClearIgnoreList runs, and OnEnable runs it,
    /// so armour at or above damage never lowers it.
    /// </summary>
    int minArm = 100;
    Unit body;
    /// <summary>
    /// Set once the body has been damaged, so later part hits before the next clear don't damage it
    /// again.
    /// </summary>
    bool dmged;

    void Awake()
    {
        // 設定用來過濾碰撞的遮罩
        m_ContactFilter.layerMask = Layers;
        m_ContactFilter.useLayerMask = true;
        // 啟用使用Trigger
        m_ContactFilter.useTriggers = true;

        // With no attacker assigned, this object's own position is the hit source passed to
        // Damageable and GetDamage.
        if (attacker == null)
            attacker = transform;
    }

    //BulletPool
    void OnEnable()
    {
        ClearIgnoreList();
    }

    void Update()
    {
        // Corners are top-left and bottom-right of a box of full width and height size; at (0,0)
        // with size (2,1) they are (-1,0.5) and (1,-0.5).
        Vector2 point1 = new Vector2(transform.position.x - size.x / 2, transform.position.y + size.y / 2);
        Vector2 point2 = new Vector2(transform.position.x + size.x / 2, transform.position.y - size.y / 2);
        hitCount = Physics2D.OverlapArea(point1, point2, m_ContactFilter, m_OverlapResults);
        if (hitCount == 0) return;

        // Clearing before the loop lets the same target be hit on every frame it overlaps, and
        // resets the body and armour tracking each frame.
        if (autoClearList == true)
            ClearIgnoreList();

        int known = _ignoredGameObjects.Count;
        for (int i = 0; i < hitCount; i++)
        {
            // 當目標連續滯留在碰撞偵測範圍時不連續觸發
            m_LastHit = m_OverlapResults[i];
            // An already-hit collider is skipped; colliders after it in the results are still
            // checked.
            if (_ignoredGameObjects.Contains(m_LastHit)) continue;

            _ignoredGameObjects.Add(m_LastHit);

            // Colliders on other layers were still added to the list above, so they count as new
            // hits for the follow-up steps.
            if (m_LastHit.gameObject.layer == LayerMask.NameToLayer("Player1") || m_LastHit.gameObject.layer == LayerMask.NameToLayer("Player2"))
            {
                unit = m_LastHit.GetComponent<Unit>();

                //ignoreInvulnerable
                if (unit.Damageable(attacker.position, ignoreShield, ignoreInvulnerable, damage) == false)
                {
                    continue;
                }
                if (m_LastHit.gameObject.tag == "Part")
                {
                    AIPart aIPart = m_LastHit.GetComponent<AIPart>();
                    if (body == null)
                        body = aIPart.body;
                    aIPartArm = aIPart.armor;
                    if (aIPartArm < minArm)
                        minArm = aIPartArm;
                }
                else if (damage != 0)
                {
                    Damage(unit, damage);
                }

                // A target at zero HP or below gets none of the colour, speed, control or effect
                // calls.
                if (unit.CurrentHP <= 0)
                    continue;

                if (spriteColor != 0)
                    AnimColor();

                if (moveSpeedMult != 0)
                    MoveSpeedMult();

                // Control effects need a PlayerControl on the target, while colour, speed, buff
                // and hit effects apply to any unit that passed.
                playerControl = m_LastHit.gameObject.GetComponent<PlayerControl>();
                if (playerControl != null)
                {
                    Stun();
                    if (UnPlayDamageSE == false)
                        PlayDamageSE();
                    if (rigidbodyKinematic == true)
                        RigidbodyKinematic();
                    if (rigidbodyVelocity0 == true)
                        RigidbodyVelocity0();
                    if (animatorSpeed0 == true)
                        AnimatorSpeed0();
                    if (offset != Vector2.zero)
                        Offset();
                    if (knockback != Vector2.zero)
                        Knockback();
                    AnimDmg();
                    if (damagerCatch != null)
                        damagerCatch.SetCatch(true);
                }
                if (damagerBuff != null)
                    BuffEffect();
                if (damagerHitEffect != null)
                    HitEffect();

            }
        }
        // A frame that hit no new collider runs none of the follow-up steps below.
        if (_ignoredGameObjects.Count == known) return;
        if (dmged == false && body != null)
        {
            dmged = true;
            // With damage 5 and part armours 3 and 7, minArm becomes 3 and the body takes 2; if
            // every armour is 5 or more, the body takes 0.
            Damage(body, damage - minArm);
        }
        if (damagerHitPause != null)
            damagerHitPause.Fire();

        if (damagerMpToGive != null)
            damagerMpToGive.UpdataMP();

        if (thenAnimDeath == true)
        {
            // This expects an Animator and a Rigidbody2D on this object, both looked up each time
            // this runs.
            GetComponent<Animator>().SetTrigger("Death");
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            if (damagerDeathInstantiate != null)
                DeathInstantiate();
        }
        if (bulletUnit != null)
            bulletUnit.Death();
    }

    void Damage(Unit unit, int dmg)
    {
        unit.GetDamage(attacker.position, dmg, UnInvulnerable, UnFloatNumber);
    }
    void AnimColor()
    {
        unit.SetSpriteColor(spriteColor, spriteColorDur);
    }
    void Stun()
    {
        // -1 skips the stun, 0 gives a 0.3 stun only when damage is nonzero, and any other value
        // is used as the stun length.
        if (dur == -1)
        {
            //nothing
        }
        else if (dur == 0)
        {
            if (damage != 0)
                playerControl.CtrlFalse(0.3f);
        }
        else
        {
            playerControl.CtrlFalse(dur);
        }
    }
    void PlayDamageSE()
    {
        playerControl.PlayDamageSE(damage);
    }
    void RigidbodyKinematic()
    {
        playerControl.RigidbodyKinematic(dur);
    }
    void RigidbodyVelocity0()
    {
        playerControl.RigidbodyVelocity0();
    }
    void AnimatorSpeed0()
    {
        playerControl.AnimatorSpeed0(dur);
    }
    void Offset()
    {
        playerControl.Offset(offset);
    }
    void Knockback()
    {
        playerControl.RigidbodyVelocityV2(knockback);
    }
    //DamagerMoveSpeedMult
    void MoveSpeedMult()
    {
        unit.SetMoveSpeed(moveSpeedMult, moveSpeedDur);
    }
    void AnimDmg()
    {
        playerControl.AnimDamage1(anim);
    }
    void HitEffect()
    {
        damagerHitEffect.Fire(m_LastHit.transform.position);
    }
    void BuffEffect()
    {
        damagerBuff.Fire(m_LastHit.transform);
    }
    void DeathInstantiate()
    {
        damagerDeathInstantiate.Fire(transform);
    }

    public void ClearIgnoreList()
    {
        _ignoredGameObjects.Clear();
        body = null;
        minArm = damage;
        dmged = false;
    }

    //for EnemyManager or BulletPool
    public void BulletInit()
    {
        // Setting enabled on a component that is already enabled does not run OnEnable, so the
        // explicit clear covers reused instances.
        enabled = true;
        ClearIgnoreList();
    }
}
