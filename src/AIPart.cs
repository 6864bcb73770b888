using UnityEngine;

/// <summary>
/// A hittable part of a larger enemy (tag "Part"). It takes no damage itself: Damager hurts its
/// body instead, less the lowest armor among the parts hit.
/// </summary>
public class AIPart : Unit
{
    [Header("AIPart")]
    public int armor;
    public Unit body;
}
