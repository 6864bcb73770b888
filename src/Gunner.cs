/// <summary>
/// Base of GunnerBobobo and GunnerShoot: a Bullet, so that Unit.TheWorld and TheWorldExit reach
/// the Bullet-tagged gunners through their Bullet component, with the pause and lifetime of Weapon.
/// </summary>
public class Gunner : Bullet
{
}
