/*
 * Spawns bullets from configurable guns. StartShoot fires one spread of RaycastAccurate bullets at
 * once. If NumberOfBullet is above one, it stores the gun, count, timer and first spread angle in
 * fields, and Update repeats the spread every DistanceOfBullet seconds until the count is reached.
 * A new StartShoot overwrites a running burst, and theWorld pauses it.
 */
using UnityEngine;

/// <summary>
/// ShootAngle and AngleDistance are degrees; RaycastAccurate is bullets per spread and
/// NumberOfBullet is spreads per burst.
/// </summary>
[System.Serializable]
public class Gun
{
    [Header("bullet")]
    public Rigidbody2D Bullet;
    public AudioClip BulletAudio;
    public bool FreezeYZ;
    public bool FreezeZ;
    [Header("gun")]
    public Transform ShootPoint;
    public ShootAngleType shootAngleType;
    public int ShootAngle;
    public float Speed;
    [Header("M")]
    public int NumberOfBullet;
    public float DistanceOfBullet;
    public int AngleDistance;
    [Header("S")]
    public int RaycastAccurate = 1;
    public enum ShootAngleType
    {
        ShootAngle,
        Target
    }
}
public class Shoot : MonoBehaviour
{

    public Gun[] guns;
    SoundManager soundManager;

    bool fire;
    int tempCount;
    int tempGun;
    int tempInitSA;
    float tempTimer;

    public bool theWorld = false;

    void Awake()
    {
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    void Update()
    {

        if (theWorld) return;

        if (fire)
        {
            if (tempTimer > 0)
            {
                tempTimer -= Time.deltaTime;
            }
            else
            {
                tempTimer = guns[tempGun].DistanceOfBullet;
                for (int i = 0; i < guns[tempGun].RaycastAccurate; i++)
                {
                    // Reuses the first spread's angles, so a burst keeps its initial aim even at a
                    // moving target.
                    int angle = tempInitSA + i * guns[tempGun].AngleDistance;
                    GunM(tempGun, angle);
                }
                // tempCount starts at 1 for the spread StartShoot already fired, so NumberOfBullet
                // 3 adds two more here.
                tempCount += 1;
                if (tempCount >= guns[tempGun].NumberOfBullet)
                {
                    fire = false;
                }
            }
        }

    }

    public void StartShoot(int gun, bool isFacingRight, GameObject Target)
    {
        int shootAngle = GetShootAngle(guns[gun].ShootAngle, guns[gun].shootAngleType, isFacingRight, Target);
        // Offsets the first bullet by half the spread using integer division: 3 bullets 15 apart
        // at 90 give 75, 90, 105, while 4 bullets give 75 to 120.
        tempInitSA = shootAngle - ((guns[gun].RaycastAccurate - 1) / 2 * guns[gun].AngleDistance);
        for (int i = 0; i < guns[gun].RaycastAccurate; i++)
        {
            int angle = tempInitSA + i * guns[gun].AngleDistance;
            GunM(gun, angle);
        }

        if (guns[gun].NumberOfBullet > 1)
        {
            tempCount = 1;
            tempGun = gun;
            tempTimer = guns[tempGun].DistanceOfBullet;
            fire = true;
        }
    }

    /// <summary>
    /// Returns degrees. A fixed angle is mirrored when facing left, so 30 becomes 150. Target aims
    /// from this object's position, not the shoot point, and truncates to int. It reads Target, so
    /// null only suits the fixed type.
    /// </summary>
    int GetShootAngle(int shootAngle, Gun.ShootAngleType type, bool isFacingRight, GameObject Target)
    {
        int angle = 0;
        if (type == Gun.ShootAngleType.ShootAngle)
        {
            if (isFacingRight)
                angle = shootAngle;
            else
                angle = 180 - shootAngle;
        }
        else if (type == Gun.ShootAngleType.Target)
        {
            angle = (int)(System.Math.Atan2(
            Target.transform.position.y - this.gameObject.transform.position.y,
            Target.transform.position.x - this.gameObject.transform.position.x) * 180 / System.Math.PI);
        }
        return angle;
    }

    public void GunM(int gun, int angle)
    {
        if (guns[gun].BulletAudio != null)
        {
            soundManager.PlaySE(guns[gun].BulletAudio, this.gameObject.transform.position);
        }

        float y = 0;
        float x = 0;

        // Sets the sprite rotation. FreezeYZ keeps identity, and FreezeZ only flips on Y when the
        // shot points left. Otherwise Z also tilts, mirrored, so angle 150 gives Y 180 and Z 30.
        if (!guns[gun].FreezeYZ)
        {
            if (guns[gun].FreezeZ)
            {
                if (IntToCos(angle) >= 0)
                {
                    y = 0;
                }
                else
                {
                    y = 180;
                }
            }
            else
            {
                if (IntToCos(angle) >= 0)
                {
                    y = 0;
                    x = angle;
                }
                else
                {
                    y = 180;
                    x = 180 - angle;
                }
            }
        }

        Rigidbody2D bullet = Instantiate(guns[gun].Bullet, guns[gun].ShootPoint.position, Quaternion.Euler(new Vector3(0, y, x)));

        // Velocity follows the angle at Speed whatever the sprite rotation.
        float tempRad = IntToPI(angle);
        float tempX = Mathf.Cos(tempRad) * guns[gun].Speed;
        float tempY = Mathf.Sin(tempRad) * guns[gun].Speed;

        bullet.velocity = new Vector2(tempX, tempY);
    }

    float IntToPI(int shootAngle)
    {
        return Mathf.PI * ((float)shootAngle / 180);
    }

    float IntToCos(int shootAngle)
    {
        return Mathf.Cos(Mathf.PI * ((float)shootAngle / 180));
    }

}
