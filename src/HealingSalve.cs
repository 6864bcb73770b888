/*
 * Type 0 heals the object in _collider by HealthToGive, and type 1 adds that amount as MP when a
 * PlayerMP is present.
 */
using UnityEngine;
 
public class HealingSalve : PickableItem 
{
	public int type; //0 : Health, 1 : MP
	public int HealthToGive;
	
	protected override void Pick()
	{
		if(type == 0)
			_collider.GetComponent<PlayerControl>().Heal(HealthToGive);
		else if(type == 1){
			if(_collider.GetComponent<PlayerMP>() != null){
				_collider.GetComponent<PlayerMP>().UpdataMP(HealthToGive);
			}
		}
	}
}
