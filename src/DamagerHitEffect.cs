/*
 * Moves this object to the hit point, then fires its GunnerPosition from there with true and no
 * target.
 */
using UnityEngine;

[RequireComponent(typeof(GunnerPosition))]
public class DamagerHitEffect : MonoBehaviour {

    [SerializeField]
    GunnerPosition gunnerDamagerHitEffect;
    public void Fire(Vector2 v2)
    {
        transform.position = v2;
        gunnerDamagerHitEffect.Fire(true, null);
    }
}
