/// <summary>
/// Base of GunnerBobobo and GunnerShoot: a Weapon with its pause (TheWorld) and lifetime.
/// </summary>
public class Gunner : Weapon
{
}
