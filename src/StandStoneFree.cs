using UnityEngine;

/// <summary>
/// Stand: Stone Free
/// </summary>
public class StandStoneFree : PlayerStand
{
    [SerializeField] Damager[] damagers;

    public void JumpAttackUp()
    {
        // Slot 2 is the jump attack and slot 5 the air-jump fire; both go to 12 damage.
        damagers[2].damage = 12;
        // JumpJumpFire
        damagers[5].damage = 12;
    }

    public void MoveAttackIgnoreShield()
    {
        damagers[1].ignoreShield = true;
    }
    
    public void AnimClearIgnoreList()
    {
        // DamagerAttack, MoveAttack, JumpAttack, DamagerFire, DashAttack, JumpJumpFire
        for (int i = 0; i < damagers.Length; i++)
        {
            damagers[i].ClearIgnoreList();
        }
    }
}
