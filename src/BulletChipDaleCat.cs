/*
 * A path bullet that drops 9 units straight down from its start, then fires its own Shoot slot 0
 * at the player and destroys itself.
 */
using UnityEngine;

public class BulletChipDaleCat : BulletPath
{
    protected override void SetPath()
    {
        base.SetPath();
        path[0] = new Vector2(initPosition.x, initPosition.y - 9);
    }

    protected override void Step1DoSomething()
    {
        base.Step1DoSomething();
        GetComponent<Shoot>().StartShoot(0, true, player);
        Destroy(gameObject);
    }
}
