/*
 * Activates a checkpoint on the first Player-tagged entry. It always notifies GameTimer. Only when
 * this is not already the stored checkpoint does it play the on animation and save its ID, tilemap
 * ID and offset from its parent to TempData.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public int checkPointID;
    public int tilemapID;

    [SerializeField] private Animator anim;
    private bool alreadyTriggered;

    //检测点
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        int TempCheckPointID = TempData.GetCheckPointID();

        Singleton<GameTimer>.Instance.CheckPoint();

        if (checkPointID == TempCheckPointID) { return; }

        anim.SetTrigger("on");

        Transform temp = transform.parent.transform;

        TempData.CheckPoint(checkPointID, tilemapID, transform.position.x - temp.position.x, transform.position.y - temp.position.y);
    }
}
