/*
 * A path bullet that first flies to the player's x, 9 units below its start height. It then flies
 * 50 units sideways toward the player's side at that moment; a tie sends it toward -x.
 */
using UnityEngine;

public class BulletGyroMan : BulletPath
{
    protected override void SetPath()
    {
        base.SetPath();
        path[0] = new Vector2(player.transform.position.x, initPosition.y - 9);
    }

    protected override void Step1DoSomething()
    {
        base.Step1DoSomething();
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
