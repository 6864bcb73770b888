/*
 * A gun that spawns instGO at shootPoint every attackSpeed seconds and pauses while time is
 * stopped. The timer starts at 0, so the first spawn comes on the first active frame.
 */
using UnityEngine;

public class GunnerBobobo : Gunner
{
    public GameObject instGO;
    public Transform shootPoint;
    public float attackSpeed;
    float attackTimer;
    public override void Update()
    {
        base.Update();
        if (theWorld)
        {
            return;
        }
        if (attackTimer > 0)
        {
            attackTimer -= Time.deltaTime;
        }
        else
        {
            attackTimer = attackSpeed;
            Instantiate(instGO, shootPoint.position, Quaternion.identity);
        }
        
    }
}
