/*
 * On start, fires each of the first count guns once, facing right.
 */
using UnityEngine;

public class GunnerBroken : MonoBehaviour
{
    public int count;
    public Shoot shoot;
    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            shoot.StartShoot(i, true, null);
        }
    }
}
