/*
 * Sets the damage value of its assigned Damager when UpdateDmg is called.
 */
using UnityEngine;

public class UpdateDamager : MonoBehaviour
{
    [SerializeField] private Damager dmg;

   public void UpdateDmg(int d)
    {
        dmg.damage = d;
    }

}
