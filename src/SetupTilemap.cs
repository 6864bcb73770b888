/*
 * On the first Player-tagged entry, asks LevelManager to set up tilemap ID at v2, measured from
 * the object two levels up.
 */
using UnityEngine;

//加载关卡
[RequireComponent(typeof(BoxCollider2D))]
public class SetupTilemap : MonoBehaviour
{
    #region Close Trigger
    [Header("TTSetupTilemap")]
    [SerializeField] private int ID;
    [SerializeField] private Vector2 v2;
    #endregion

    private bool alreadyTriggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        GameObject root = transform.parent.parent.gameObject;
        // Example: v2 of (5, -2) with the grandparent at (100, 0) gives (105, -2).
        Vector2 pos = new Vector2(v2.x + root.transform.position.x, v2.y + root.transform.position.y);

        Singleton<LevelManager>.Instance.SetupTilemap(ID, pos);
    }

}
