/*
 * On Awake, snaps x to the nearest half unit and y to the nearest whole unit, so (1.3, 2.6)
 * becomes (1.5, 3).
 */
using UnityEngine;

public class SetInitXY : MonoBehaviour
{
    void Awake()
    {
        float x = Mathf.Round(transform.position.x * 2) / 2;
        float y = Mathf.Round(transform.position.y);
        transform.position = new Vector2(x, y);
    }
}
