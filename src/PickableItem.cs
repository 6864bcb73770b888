using UnityEngine;

/// <summary>
/// Base of pickups. When the player touches the item, _collider is the player's collider, Pick
/// runs and the item is gone.
/// </summary>
public class PickableItem : MonoBehaviour
{
    protected Collider2D _collider;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }

        _collider = collision;
        Pick();
        Destroy(gameObject);
    }

    protected virtual void Pick()
    {
    }
}
