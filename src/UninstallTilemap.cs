/*
 * Asks LevelManager to uninstall the tilemap the first time a Player-tagged collider enters; later
 * entries do nothing.
 */
using UnityEngine;

//卸载关卡
[RequireComponent(typeof(BoxCollider2D))]
public class UninstallTilemap : MonoBehaviour
{
    private bool alreadyTriggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        Singleton<LevelManager>.Instance.UninstallTilemap();
    }
}
