/*
 * Fires one pooled bullet from the shoot point, mirrored by a 180-degree Y rotation when facing
 * left; if the pool returns nothing, nothing fires.
 */
using UnityEngine;

[RequireComponent (typeof (SimpleObjectPooler))]
public class GunnerPosition : Weapon
{
	[HeaderAttribute("GunnerPosition")]
     
    public SimpleObjectPooler objectPooler;
     
    public Transform shootPoint; //Shoot Point
	
	

	
    

    public void Fire(bool isFacingRight, Transform Target = null)
    {
        GameObject Bullet = objectPooler.GetPooledGameObject();
         
        if (Bullet != null)
        {
			Bullet.transform.position = shootPoint.position;
			
			if (isFacingRight)
            {
                Bullet.transform.rotation = Quaternion.identity;
			}
			else
            {
                Bullet.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}

			// The bullet is activated only after placement, so enable-time logic sees its final
			// position and rotation.
			Bullet.SetActive(true);
		}
    }
}
