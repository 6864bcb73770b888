/*
 * A bullet that flies to where the player was at launch and then back to its start. It then sets
 * the owner's MoveAttack animator trigger and destroys itself.
 */
using UnityEngine;

public class BulletKnightMan : BulletPath
{
    protected override void SetPath()
    {
        base.SetPath();
        path[0] = player.transform.position;
        path[1] = initPosition;
    }

    protected override void Step2DoSomething()
    {
        base.Step2DoSomething();
        ai.GetComponent<Animator>().SetTrigger("MoveAttack");
        Destroy(gameObject);
    }
}
