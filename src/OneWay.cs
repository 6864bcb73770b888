/*
 * Sets the animator's Open trigger the first time a Player-tagged collider enters and ignores
 * every later entry.
 */
using UnityEngine;
//单行道
public class OneWay : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private bool alreadyTriggered;

    //打开
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }

        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        animator.SetTrigger("Open");
    }
}
