/*
 * AnimClear resets the linked Damager's ignore list, body target and armour tracking.
 */
using UnityEngine;

public class DamagerUnitsListClear : MonoBehaviour
{
    public Damager damager;

    void AnimClear()
    {
        damager.ClearIgnoreList();
    }
}
