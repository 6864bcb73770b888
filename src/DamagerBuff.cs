/*
 * Spawns the buff prefab at the hit target and parents it there so it moves with that target.
 */
using UnityEngine;

public class DamagerBuff : MonoBehaviour
{
    [SerializeField]
    GameObject buffGo;

    public void Fire(Transform target)
    {
        GameObject go = Instantiate(buffGo, target.position, Quaternion.identity);
        go.transform.parent = target;
    }
}
