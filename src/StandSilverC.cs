/*
 * Extends the stand with one character's extra moves: guard and special jump animations, an
 * optional shadow copy spawned on air jumps at most once every 5 seconds, and a spell mode that
 * sets the animator State and lets spell fire events shoot. Unlocks and spells reach it through
 * JumpJumpShadowEnable, BuffEnable and Spell.
 */
using UnityEngine;

public class StandSilverC : PlayerStand
{
    [SerializeField] Damager damagerAttack;
    [SerializeField] GameObject jumpJumpStand;
    bool JJShadow;  //强化跳跃)幻影(1俺跳

    [SerializeField] GunnerVelocity gunnerSpell;
    bool spell;
    bool buff;

    private void Start()
    {
        WaitForSecondsSpell0CD = new WaitForSeconds(5f);
    }

    public void IggyJump()
    {
        animator.SetTrigger("IggyJump");
    }

    public void Guard()
    {
        animator.SetTrigger("Guard");
    }

    public void JumpJumpShadowEnable()
    {
        JJShadow = true;
    }

    public void BuffEnable()
    {
        buff = true;
    }

    void AnimAttack()
    {
        damagerAttack.ClearIgnoreList();
    }

    void AnimJumpJump()
    {
        if (!JJShadow) return;
        //jumpjump
        if (!spell0CD) return;
        StartCoroutine(Spell0CD());

        // Spawns the shadow at the stand's position, turned 180 degrees about Y when facing left,
        // using the facing stored by the last trigger.
        if (IsFacingRight)
        {
            Instantiate(jumpJumpStand, transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(jumpJumpStand, transform.position, Quaternion.Euler(new Vector3(0, 180)));
        }
    }

    public void Spell(bool on)
    {
        spell = on;
        // State becomes 1 only while the spell is on with the buff; turning the spell off always
        // sets 0.
        if (buff) animator.SetFloat("State", 1);//pink
        if (!on) animator.SetFloat("State", 0);//normal
    }

    void AnimSpellFire()
    {
        if (spell) gunnerSpell.Fire(IsFacingRight);
    }
}
