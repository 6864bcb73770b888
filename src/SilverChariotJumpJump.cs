/*
 * Replaces the AI update of a summoned figure: it scans a circle of rays for a target each frame
 * until one is found, then fires its Attack trigger once per activation, because alreadyTriggered
 * is reset only in OnEnable.
 */
using UnityEngine;

public class SilverChariotJumpJump : PlayerSummon
{
    [Header("KakyoinEmerald")]
    public LayerMask TargetLayerMask;
    public RaycastList RaycastList;

    public override void Update()
    {
        if (AlertTarget == null) AlertTarget = Raycast.RaycastCircle(transform, true, TargetLayerMask, RaycastList.RaycastOriginOffset, RaycastList.InitAngle, RaycastList.RaycastAccurate, RaycastList.Distance, Color.yellow);
        else
        {
            if (alreadyTriggered) return;
            alreadyTriggered = true;
            animator.SetTrigger("Attack");
        }
    }
}
