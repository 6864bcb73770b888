/*
 * Sends the off trigger on the first Player-tagged entry. AnimOn is public so that other code can
 * send the on trigger.
 */
using UnityEngine;

//引路蜂
public class GoAhead : MonoBehaviour
{
    [SerializeField] private Animator anim;

    private bool alreadyTriggered;

    //彩色引路蜂
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player") { return; }

        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        anim.SetTrigger("off");
    }

    public void AnimOn()
    {
        anim.SetTrigger("on");
    }
}
