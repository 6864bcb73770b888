/*
 * Bullet path whose first point lies straight down at 9 units below the start height.
 * Step1DoSomething then adds a second point 50 units sideways toward the player, at the current
 * height.
 */
using UnityEngine;
public class BulletStrength : BulletPath
{
    protected override void SetPath()
    {
        base.SetPath();
        path[0] = new Vector2(transform.position.x, initPosition.y - 9);
    }
    protected override void Step1DoSomething()
    {
        base.Step1DoSomething();
        // A player at exactly the same x sends the bullet left.
        if (player.transform.position.x > transform.position.x)
        {
            path[1] = new Vector2(transform.position.x + 50, transform.position.y);
        }
        else
        {
            path[1] = new Vector2(transform.position.x - 50, transform.position.y);
        }
    }
}
