/*
 * The first Player-tagged entry spawns the buff prefab at the player's position and parents it to
 * the player, so it moves with the player from then on.
 */
using UnityEngine;

//保险枪胜利表现类
public class TTPop : MonoBehaviour
{
    [SerializeField] private GameObject buff;
    private bool alreadyTriggered;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        GameObject go = Instantiate(buff, collision.gameObject.transform.position, Quaternion.identity);
        go.transform.parent = collision.gameObject.transform;
    }
}
