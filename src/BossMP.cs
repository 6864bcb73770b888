/*
 * Reports whether current MP has reached exactly the maximum, and exposes current MP.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossMP : UnitMP
{
    public bool MaxMP()
    {
        return CurrentMP == MaximumMP ? true : false;
    }

    public int GetCurrentMP()
    {
        return CurrentMP;
    }
}
