/*
 * Sizes the pit's bottom collider to the width of the center collider and moves the left and right
 * markers to just outside its edges when the scene starts; any collider tagged Player that enters
 * is passed to PlayerControl.Abysm together with startPoint.
 */
using UnityEngine;

//虚空场控
public class Abysm : MonoBehaviour
{
    #region Abysm
    [Header("Abysm")]
    [SerializeField] private Transform startPoint;
    [SerializeField] private BoxCollider2D center;
    [SerializeField] private Transform left;
    [SerializeField] private Transform right;
    [SerializeField] private BoxCollider2D bottom;
    #endregion

    private void Start()
    {
        float temp = transform.position.x;
        float temp2 = center.size.x;

        bottom.size = new Vector2(temp2, 1.0f);

        temp2 = center.size.x / 2;

        // Example: at x 10 with a center width of 4, the half-width is 2, so left goes to 7.5 and
        // right to 12.5, half a unit past each edge.
        float edge = temp - temp2 - 0.5f;
        left.position = new Vector2(edge, left.position.y);

        edge = temp + temp2 + 0.5f;
        right.position = new Vector2(edge, right.position.y);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        collision.gameObject.GetComponent<PlayerControl>().Abysm(startPoint);
    }
}
