/*
 * Player character with the same three-step combo and jump attack as Tanjirou, no air jump, and a
 * ground-only skill costing 100. AnimSpellWorld finds the leftmost AI in the SupportJosFind box
 * and shakes the camera. It then halts the AI's actions and animation, and restarts both 1.5
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TanjirouAxe : PlayerControl
{	
	[HeaderAttribute("TanjirouAxe")]
	[SerializeField]
    private Damager[] damagers;		

    [SerializeField]
    private SupportJosFind supportJosFind;
	
    private GameObject alertTarget;
		
	private readonly int spellCost = 100;
	
    private int combo;

    protected override void Attack()
	{
		if(lockAttack) return;
        
        vx1 = true;

		SetIntegerCombo(combo);
		
		combo++;
		
		if(combo > 2) combo = 0;

		SetTriggerAttack();
	}

	protected override void JumpAttack()
	{
		if(lockAttack) return;
		
		SetLock(false,false,false,true);
		
		SetTriggerJumpAttack();
	}

	/// <summary>
	/// Empty, so an air jump input does nothing.
	/// </summary>
	protected override void JumpJump()
	{
	}
	
	protected override void CharSkill()
	{
		if(lockAttack) return;
        
        // In the air, the skill neither acts nor costs anything.
        if(grounded)
        {
            if(playerMP.CostToAttack(spellCost))
            {
                SetLock(true,true,true,true);
                SetTriggerSpell();
            }
        }
	}
	
    
    private void AnimSpellWorld (float f)
    {
        // Only an argument of 0 runs the freeze; other values do nothing.
        if (f == 0)
        {
            supportJosFind.DoSomething();
            
            alertTarget = null;

            alertTarget = supportJosFind.AlertTarget;

            if (alertTarget != null)
            {   
                CameraShake(0.2f, 0.2f);
                
                // DecActionFalse and an animator speed of 0 hold the target until the coroutine
                // reverses both.
                alertTarget.GetComponent<AI>().DecActionFalse();
                alertTarget.GetComponent<Animator>().speed = 0f;
                
                StartCoroutine(SpellTheWorldExit(1.5f, alertTarget));
            }
        }
    }

    /// <summary>
    /// The null check covers a target destroyed during the wait. Each cast releases the target it
    /// froze.
    /// </summary>
    private IEnumerator SpellTheWorldExit(float delay, GameObject target)
	{
        yield return new WaitForSeconds(delay); //Wait

        if (target != null)
	    {
		    target.GetComponent<AI>().DecActionTrue();
		    target.GetComponent<Animator>().speed = 1;
	    }
	}
    
	public override void StateIdle()
    {
        combo = 0;
        vx1 = false;
        SetLock(false, false, false, false);
        ClearDamager();
    }
    
    public void AnimUnlockAttack()
    {
        // Frees only attacks, leaving the move, turn and jump locks as they are.
        lockAttack = false;
    }
	
    public void AnimUnlockAny()
    {
        SetLock(false, false, false, false);
    }
	
	private void SetLock(bool move, bool turn, bool jump, bool attack)
    {
        lockHorizontalMove = move;
        lockTurn = turn;
        lockJump = jump;
        lockAttack = attack;
    }
	
	private void ClearDamager()
    {
        for (int i = 0; i < damagers.Length; i++)
        {
            damagers[i].ClearIgnoreList();
        }
    }

	private void AnimAttackEnter()
    {
        SetLock(false, true, false, true); //Pre-cast time
        
        // Each attack start empties every damager's ignore list.
        ClearDamager();
    }
}
