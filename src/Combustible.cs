/*
 * Spawns the flame prefab at this position, deactivates this object, and destroys it too if the
 * destroy flag is set.
 */
using UnityEngine;

public class Combustible : MonoBehaviour {
    [SerializeField]
    private bool destroy;
    public GameObject flame;

    public void Ignition()
    {
        Instantiate(flame, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
        if (destroy == true)
            Destroy(gameObject);
    }
}
