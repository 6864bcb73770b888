/*
 * When its animator state exits, it deactivates the animated object and calls BulletInit on that
 * object's Damager.
 */
using UnityEngine;

public class BulletActiveFalse : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {   
        animator.gameObject.SetActive(false);

        animator.gameObject.GetComponent<Damager>().BulletInit();
    }
}
