/*
 * A path bullet that follows the player's x along its start height, re-aiming each frame. Once
 * within 1 unit of that point, it flies 50 units straight up.
 */
using UnityEngine;

public class BulletGyroMan1 : BulletPath
{
    protected override void SetPath()
    {
        base.SetPath();
        path[0] = new Vector2(player.transform.position.x, initPosition.y);
        // Everytime makes BulletPath call SetPathEverytime0 on each frame of step 0, so path[0]
        // keeps up with the player.
        pathTimes[0] = SetTimes.Everytime;
        Distance[0] = 1;
    }

    protected override void SetPathEverytime0()
    {
        base.SetPathEverytime0();
        path[0] = new Vector2(player.transform.position.x, initPosition.y);
    }

    protected override void Step1DoSomething()
    {
        base.Step1DoSomething();
        path[1] = new Vector2(transform.position.x, transform.position.y + 50);
    }
}
