/*
 * Once it is on camera and the alert target is under 15 units away horizontally, this patroller
 * starts moving. It stops and idles again after leaving the camera.
 */
using UnityEngine;
public class AIChipDaleBat : AIPatrol
{
    public override void AutoDecision()
    {
        if (DistanceAbsX(AlertTarget.transform.position) < 15 && InCamera())
        {
            SetTriggerMove();
            moving = true;
        }
    }
    public override void UpdateAction()
    {
        if (moving)
        {
            Patrol(true);
            if (!InCamera())
            {
                moving = false;
                SetTriggerIdle();
            }
        }
    }
}
