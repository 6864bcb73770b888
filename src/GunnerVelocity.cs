/*
 * Fires a fan of pooled BulletVelocity bullets from the shoot point. The fan's centre angle is
 * either fixed and mirrored by facing, or aimed at a target.
 */
using UnityEngine;

public class GunnerVelocity : Weapon
{
	[HeaderAttribute("GunnerVelocity")]
     
    public SimpleObjectPooler objectPooler;
     
    public Transform shootPoint; //Shoot Point
	
	public enum ShootAngleType {ShootAngle, Target};
		
    public ShootAngleType shootAngleType;
	
    public int shootAngle = 0;
	

	public int raycastAccurate = 1;
	
	
	
	public int angleDistance;
	
	int initSA;

    public void Fire(bool isFacingRight, Transform Target = null) 
    {
        if(theWorld) return;

        int finalShootAngle = GetShootAngle(shootAngle, shootAngleType, isFacingRight, Target);

        // Uses integer division: 3 bullets 10 degrees apart around 30 give 20, 30 and 40, and 4
        // bullets also start at 20, so even-sized fans lean toward larger angles.
        initSA = finalShootAngle - ( (raycastAccurate-1) /2 * angleDistance ) ;

        for ( int i = 0; i < raycastAccurate; i++ )
        {
            int currentShootAngle = initSA  + i * angleDistance ;

            GameObject Bullet = objectPooler.GetPooledGameObject();
			
			Bullet.transform.position = shootPoint.position;						
															
			// Activated before SetVelocity so that, on first use, the bullet's Awake has already
			// cached its rigidbody.
			Bullet.SetActive(true);
			
			Bullet.GetComponent<BulletVelocity>().SetVelocity(currentShootAngle, isFacingRight);
        }

    }

    private int GetShootAngle(int shootAngle, ShootAngleType type, bool isFacingRight, Transform Target) 
    {
        int getShootAngle = 0;

        if(type == ShootAngleType.ShootAngle)
        {
			if (isFacingRight) {
				getShootAngle = shootAngle;
			} 
            else 
            {
				// Mirrors the angle across the vertical, so 30 becomes 150.
				getShootAngle = 180 - shootAngle;
			}
        }
		else if (type == ShootAngleType.Target)
        {
            // Angle from this object to the target, truncated to whole degrees; a target up and to
            // the left at (-1, 1) gives 135.
            getShootAngle = (int)(System.Math.Atan2(Target.position.y - this.gameObject.transform.position.y, Target.position.x - this.gameObject.transform.position.x) * 180/System.Math.PI);
        }
		
        return getShootAngle;
    }

}
