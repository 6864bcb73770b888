/*
 * Each AnimShoot(i) call spawns an unrotated copy of Bullet at SpellTransform[i].
 */
using UnityEngine;

public class GunnerKakyoinWeb : MonoBehaviour
{
    public GameObject Bullet;
    public Transform[] SpellTransform;

    void AnimShoot(int i)
    {
        Instantiate(Bullet, SpellTransform[i].position, Quaternion.identity);
    }
}
