/*
 * Forwards Damager's death call to a GunnerPosition, passing true and the Damager's transform.
 */
using UnityEngine;

public class DamagerDeathInstantiate : MonoBehaviour {
    [SerializeField]
    private GunnerPosition instGo;

    public void Fire(Transform target)
    {
        instGo.Fire(true, target);
    }
}
