/*
 * Instantiates new copies of the Bullet prefab one unit below this object: either one centred, or
 * a pair mirrored left and right.
 */
using UnityEngine;

public class GunnerRedHot : MonoBehaviour
{

    public GameObject Bullet;
    
    
    public int radius;

    void Bullet0()
    {
        Instantiate(Bullet, new Vector2(transform.position.x, transform.position.y - 1), Quaternion.identity);
    }
    
    
    void Bullet1(int i)
    {
        // A pair sits i*0.5 units to either side, so i 2 gives plus and minus 1; i above radius
        // spawns nothing, and i 0 stacks both at the centre.
        if (i > radius) return;
        
        Instantiate(Bullet, new Vector2(transform.position.x + i * 0.5f, transform.position.y - 1)    , Quaternion.identity);
        Instantiate(Bullet, new Vector2(transform.position.x - i * 0.5f, transform.position.y -1)     , Quaternion.identity);
    }
}
