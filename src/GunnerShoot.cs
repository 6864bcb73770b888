/*
 * Fires gun 0 of its Shoot on request, and sets the Shoot's theWorld flag during the stop so a
 * running burst pauses.
 */
using UnityEngine;

public class GunnerShoot : Gunner
{
    public Shoot shoot;
    public void Fire(bool isFacingRight, GameObject target)
    {
        shoot.StartShoot(0, isFacingRight, target);
    }
    public override void TheWorld()
    {
        base.TheWorld();
        shoot.theWorld = true;
    }
    public override void TheWorldExit()
    {
        base.TheWorldExit();
        shoot.theWorld = false;
    }
}
