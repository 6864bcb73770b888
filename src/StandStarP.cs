/*
 * A stand whose upgrade methods, called from Jotaro.Upgrade, set animator floats or raise damage:
 * jump damage to 25 and spell damage to 6. The Clear helpers empty each damager's ignore list.
 */
using UnityEngine;

public class StandStarP : PlayerStand
{
    [SerializeField] private Damager damagerAttack;
    [SerializeField] private Damager damagerJumpJump;
    [SerializeField] private Damager damagerSpell;
    [SerializeField] private GunnerPosition jjArt;

    private void Start()
    {
        if (TempData.GetStageID() == 31 || TempData.GetStageID() == 19)
        {
            animator.SetFloat("Skin",1);
        }
    }

    private void AnimAttackClear()
    {
        damagerAttack.ClearIgnoreList();
    }

    public void MoveAttackFinger()
    {
        animator.SetFloat("finger",1);
    }

    public void AnimJumpJumpArt()
    {
        jjArt.Fire(true,null);
    }

    public void JumpJumpUp()
    {
        damagerJumpJump.damage = 25;
    }

    public void SpellUp()
    {
        damagerSpell.damage = 6;
    }

    private void AnimSpellClear()
    {
        damagerSpell.ClearIgnoreList();
    }
}
