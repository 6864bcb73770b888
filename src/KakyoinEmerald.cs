/*
 * A summon that scans with a circular raycast on each UpdateAction until it finds a target. It
 * then fires the Attack trigger once, guarded by alreadyTriggered, and AnimFire shoots at that
 * target.
 */
using UnityEngine;

public class KakyoinEmerald : PlayerSummon
{
    [Header("KakyoinEmerald")]
    public LayerMask TargetLayerMask;
    public RaycastList RaycastList;
    public GunnerVelocity gunnerVelocity;
    
    public override void UpdateAction()
    {
        if (AlertTarget == null)
        {
            AlertTarget = Raycast.RaycastCircle(transform,true, TargetLayerMask, RaycastList.RaycastOriginOffset, 
                RaycastList.InitAngle, RaycastList.RaycastAccurate, RaycastList.Distance, Color.yellow);
        }
        else
        {
            if (!alreadyTriggered)
            { 
                alreadyTriggered = true;
                animator.SetTrigger("Attack");
            }
        }
    }

    private void AnimFire()
    {
        // Reads AlertTarget.transform without a null check.
        gunnerVelocity.Fire(true,AlertTarget.transform);
    }
}
