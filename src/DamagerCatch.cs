/*
 * Holds a flag that Damager sets true on a player hit, which GetCatch reads back.
 */
using UnityEngine;

public class DamagerCatch : MonoBehaviour {
    public bool damagerCatch;
    public void SetCatch(bool b)
    {
        damagerCatch = b;
    }

    public bool GetCatch()
    {
        return damagerCatch;
    }
}
