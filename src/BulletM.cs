/*
 * Freezes a bullet during the stop by saving and zeroing its velocity on entry and restoring it on
 * exit.
 */
using UnityEngine;

public class BulletM : Bullet
{
    Vector2 initVelocity;
    public override void TheWorld()
    {
        base.TheWorld();
        initVelocity = body2d.velocity;
        body2d.velocity = new Vector2(0, 0);
    }
    public override void TheWorldExit()
    {
        base.TheWorldExit();
        body2d.velocity = initVelocity;
    }
}
