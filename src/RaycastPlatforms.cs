/*
 * Each frame casts a 0.3-unit ray straight down against the Platforms layer. On a hit, it
 * deactivates this object and spawns the prefab at its position.
 */
using UnityEngine;

public class RaycastPlatforms : MonoBehaviour {
    public GameObject go;

    void Update () {
        var hit = Physics2D.Raycast(transform.position, -Vector2.up, 0.3f, 1 << LayerMask.NameToLayer("Platforms"));
        Debug.DrawRay(transform.position, -Vector2.up * 0.3f, Color.blue);

        if (hit.collider != null)
        {
            gameObject.SetActive(false);
            Instantiate(go, transform.position, Quaternion.identity);
        }
	}
}
