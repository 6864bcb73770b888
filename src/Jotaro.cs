/*
 * Sets up one player character. Start switches to an alternate skin on stage IDs 31 and 19, and
 * Upgrade applies a bonus for each unlocked skill. CharSkill spends MP on one of two spells. On
 * the ground it freezes a target that supportJosFind reports. In the air, once skill 9 is
 * unlocked, it runs TheWorld together with a music pause and colour and ghost effects. Each spell
 * starts a coroutine that undoes its own effects after a fixed delay.
 */
using UnityEngine;
using System.Collections;

public class Jotaro : PlayerControl
{
    [Header("Jotaro")]
    [SerializeField] private StandStarP standStarP;
    [SerializeField] private SupportJosFind supportJosFind;
    private GameObject alertTarget;
    [SerializeField] private AudioClip theWorld;
    private bool spell9;
    /// <summary>
    /// Both spell branches charge this same 100 MP.
    /// </summary>
    private readonly int spellCost = 100;

    private void Start()
    {
        if (TempData.GetStageID() == 31 || TempData.GetStageID() == 19)
        {
            SetFloatSkin(1);
        }
    }

    protected override void Upgrade()
    {
        // Checks skill indices 0 through 9, and a bonus applies only when the stored value is
        // exactly 1. Indices 0 and 3 both add 30 HP, so unlocking both raises MaximumHP by 60.
        for (int i = 0; i < 10; i++)
        {
            if (TempData.GetJotSkillUnlocked(i) == 1)
            {
                switch (i)
                {
                    case 0:
                        MaximumHP += 30;
                        break;
                    case 1:
                        playerMP.SetMpRegen(5);
                        break;
                    case 2:
                        playerMP.UpdataMP(100);
                        break;
                    case 3:
                        MaximumHP += 30;
                        break;
                    case 4:
                        standStarP.MoveAttackFinger();
                        break;
                    case 5:
                        standStarP.JumpJumpUp();
                        break;
                    case 6:
                        jumpVelocity = 22;
                        break;
                    case 7:
                        moveSpeed += 1;
                        break;
                    case 8:
                        standStarP.SpellUp();
                        break;
                    case 9:
                        // This flag is the only way into the airborne spell.
                        spell9 = true;
                        break;
                }
            }
        }
    }

    protected override void CharSkill()
    {
        if (grounded)
        {
            // If the MP charge fails, the method returns before any sound, trigger or search.
            if (!playerMP.CostToAttack(spellCost))
            {
                return;
            }

            if (audioSpell != null)
            {
                SoundManager.Instance.PlayPlayerAudio(audioSpell[Random.Range(0, audioSpell.Length)]);
            }
            
            SetTriggerSpell();
            supportJosFind.DoSomething();
            alertTarget = null;
            // The target is read only after DoSomething runs. When nothing is found, the spell
            // animation and the stand trigger still play, but nothing is frozen.
            alertTarget = supportJosFind.AlertTarget;
            if (alertTarget != null)
            {
                CameraShake(3, .2f);
                // The target's AI actions and animation stay stopped until SpellExit restores both
                // after 3.3 seconds.
                alertTarget.GetComponent<AI>().DecActionFalse();
                alertTarget.GetComponent<Animator>().speed = 0;
                StartCoroutine(SpellExit(3.3f, alertTarget));
            }

            playerStand.SetTriggerSpell(isFacingRight);
        }
        else
        {
            // In the air without spell9, the cast does nothing and spends no MP.
            if (spell9)
            {
                if (!playerMP.CostToAttack(spellCost))
                {
                    return;
                }
                
                if (audioSpellAir != null)
                {
                    SoundManager.Instance.PlayPlayerAudio(audioSpellAir[Random.Range(0, audioSpellAir.Length)]);
                }
                
                SoundManager.Instance.PlaySE(theWorld, transform.position);
                SetTriggerSpell1();
                TheWorld();
                SoundManager.Instance.PauseBGM();
                TheWorldColorS.Instance.TheWorld();
                BuffUI.Instance.Spell(1, 5);
                ghostShadow.SetGhostOn(true);
                // The 5-second delay here is the same value passed to BuffUI.Spell above.
                StartCoroutine(SpellTheWorldExit(5));
            }
        }
    }

    private IEnumerator SpellTheWorldExit(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Reverses the cast in the same order: TheWorld effect, music, screen colour, then ghost
        // trail.
        TheWorldExit();
        SoundManager.Instance.PlayBGM1();
        TheWorldColorS.Instance.TheWorldExit();
        ghostShadow.SetGhostOn(false);
    }

    /// <summary>
    /// Each cast starts its own coroutine that releases the target frozen by that cast.
    /// </summary>
    private IEnumerator SpellExit(float delay, GameObject target)
    {
        yield return new WaitForSeconds(delay);

        // The target may be destroyed during the delay, and Unity's null check then skips the
        // release.
        if (target != null)
        {
            target.GetComponent<AI>().DecActionTrue();
            target.GetComponent<Animator>().speed = 1;
        }
    }
}
