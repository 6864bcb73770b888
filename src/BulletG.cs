/*
 * A bullet with its own gravity: ay is added to the vertical velocity each physics step. While
 * time is stopped, the velocity is saved and zeroed, then restored on exit.
 */
using UnityEngine;

public class BulletG : Bullet
{
    public float ay;
    Vector2 v2;

    private void FixedUpdate()
    {
        if (theWorld)
        {
            return;
        }
        body2d.velocity += new Vector2(0, ay);
    }

    public override void TheWorld()
    {
        base.TheWorld();
        v2 = body2d.velocity;
        body2d.velocity = new Vector2(0, 0);
    }

    public override void TheWorldExit()
    {
        base.TheWorldExit();
        body2d.velocity = v2;
    }
}
