/*
 * Player character whose inputs set animator triggers and lock flags. Ground attacks cycle a
 * three-step combo, and a paid air jump fires a bullet fan. A paid skill casts a spell on the
 * ground or slams down in the air. AnimSpell and AnimSlam1 fire the spell and slam gunners, while
 * StateIdle resets the combo, the locks and the damagers' ignore lists.
 */
using UnityEngine;

public class Tanjirou : PlayerControl
{	
	[HeaderAttribute("Tanjirou")]
	public Damager[] damagers;

	public GunnerVelocity gunnerJumpJump;
	public GunnerPosition gunnerSlam;
	public GunnerPosition gunnerSlam1;
	public GunnerPosition gunnerSpell;
	public Transform[] spellShootPoint;	
	
	private readonly int tanjirouCost = 30;
    
    private int combo;

    protected override void Attack()
	{
		if(lockAttack) return;
		
		vx1 = true;
		
		// The animator gets the current step before it advances through 0, 1, 2 and back to 0;
		// StateIdle also resets it.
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

	protected override void JumpJump()
	{
		// Runs regardless of lockAttack, and only when CostToAttack(30) returns true.
		if(playerMP.CostToAttack(tanjirouCost))
		{
			SetLock(false,true,true,true);

			SetTriggerJumpJump();
		
			gunnerJumpJump.Fire(isFacingRight, null);
			
			if (audioJumpJump != null)
            {
                PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioJumpJump[Random.Range(0, audioJumpJump.Length)]);
            }	
		
			vy = airJumpVelocity;
			
			// Uses up one air jump.
			curAirJumpTime -= 1;
		}
	}
	
	protected override void CharSkill()
	{
		if(lockAttack) return;
		
        if(grounded)
        {
            if(playerMP.CostToAttack(tanjirouCost))
            {
                if (audioSpell != null)
                {
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpell[Random.Range(0, audioSpell.Length)]);
                }            
            
                SetLock(true,true,true,true);
                SetTriggerSpell();
            }
        }
        else
        {
            if(playerMP.CostToAttack(tanjirouCost))
            {
                if (audioSpellAir != null)
                {
                    PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(audioSpellAir[Random.Range(0, audioSpellAir.Length)]);
                }
			
                // In the air, vy is set to -20 before the slam.
                vy = -20;
			
                SetLock(true,true,true,true);
                SetTriggerSlam();
			
            }
        }
        
	}
	
	public override void StateIdle()
    {
        combo = 0;
        vx1 = false;
        SetLock(false, false, false, false);
        ClearDamager();
    }
	
    public void AnimUnlockAny()
    {
        SetLock(false, false, false, false);
    }
	
	/// <summary>
	/// Parameter order is move, turn, jump, attack, and true sets that lock.
	/// </summary>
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
    
	private void AnimSpell(int i)
    {
        // Moves the shared gunner to the chosen point before firing, always as if facing right.
        gunnerSpell.shootPoint = spellShootPoint[i];
        
        gunnerSpell.Fire(true, null);
    }
    
    private void AnimSlam1() 
    {
        gunnerSlam.Fire(true, null);
        gunnerSlam1.Fire(true, null);
    }
}
