/*
 * Drop picks one itemArray entry uniformly, since the integer Random.Range excludes its maximum,
 * and spawns it here; an empty array or a null entry drops nothing.
 */
using UnityEngine;

public class KillRewards : MonoBehaviour {
    public GameObject[] itemArray;

    public void Drop()
    {
        if (itemArray.Length == 0)
            return;
        
        GameObject go  = itemArray[Random.Range(0, itemArray.Length)];

        if (go != null)
            Instantiate(go, transform.position, Quaternion.identity);
    }
}
