/*
 * Fires the gunner each time a countdown runs out and alternates between the two attackSpeed
 * delays. Nothing happens while theWorld is set.
 */
using UnityEngine;

//决斗专用保险枪射击
public class PopComponent : Weapon
{
    public GunnerVelocity gunnerVelocity;
    public float[] attackSpeed;
    private float attackTimer;
    private int type;
    public override void Update()
    {
        if (theWorld) { return; }
        if (attackTimer > 0) { attackTimer -= Time.deltaTime; return; }

        // type goes 1, 0, 1 and so on, so the first shot fires at once and is followed by the
        // attackSpeed[1] delay.
        type = type == 0 ? 1 : 0;
        attackTimer = attackSpeed[type];
        gunnerVelocity.Fire(true, null);
    }
}
