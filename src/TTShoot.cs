/*
 * Acts on a tilemap trigger by firing four gunners facing left or by setting an animator trigger.
 * ShootBossIntroArtistic fires gun i of this object's Shoot, and AnimFlameWall fires gun 0 of
 * shootFlame.
 */
using UnityEngine;

public class TTShoot : TilemapTrigger
{
    public ShootType shootType;
    public Animator animator;
    public Shoot shootFlame;
    public GunnerShoot[] gunnerB;
    public enum ShootType
    {
        Balloon,
        BossIntroArtistic,
        FlameWall
    }
    public override void DoSomething()
    {
        switch (shootType)
        {
            case ShootType.Balloon:
                // Needs at least four gunners in gunnerB; each fires its gun 0 toward the left.
                gunnerB[0].Fire(false, null);
                gunnerB[1].Fire(false, null);
                gunnerB[2].Fire(false, null);
                gunnerB[3].Fire(false, null);
                break;
            case ShootType.BossIntroArtistic:
                animator.SetTrigger("Shoot");
                break;
            case ShootType.FlameWall:
                animator.SetTrigger("Attack");
                break;
        }
    }
    void ShootBossIntroArtistic(int i)
    {
        this.GetComponent<Shoot>().StartShoot(i, true, null);
    }
    void AnimFlameWall()
    {
        shootFlame.StartShoot(0, true, null);
    }
}
