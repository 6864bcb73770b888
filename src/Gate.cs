/*
 * Opens or closes a gate once, on the first Player-tagged entry. The sound plays at the gate's
 * position, then Close is set when type is 0 and Open when type is 1. Any other type plays the
 * sound and moves nothing.
 */
using UnityEngine;

//门
public class Gate : MonoBehaviour
{
    [SerializeField] private Animator animator;

    [SerializeField] private int type;

    [SerializeField] private AudioClip se;

    private bool alreadyTriggered;

    //开门关门
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }

        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        PersistentSingleton<SoundManager>.Instance.PlaySE(se, transform.position);

        if (type == 0)
        {
            animator.SetTrigger("Close");
        }
        else if (type == 1)
        {
            animator.SetTrigger("Open");
        }
    }
}
