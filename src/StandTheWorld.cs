using UnityEngine;

public class StandTheWorld : PlayerStand
{
    public Damager[] damager;

	public void AnimListClear()
	{
        // DamagerAttack
		damager[0].ClearIgnoreList();
		damager[1].ClearIgnoreList();
		damager[2].ClearIgnoreList();
    }
}
