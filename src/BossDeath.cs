/*
 * On entering its animator state, calls AnimDeath on the first AI found on the animator's object
 * or its parents.
 */
using UnityEngine;

public class BossDeath : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponentInParent<AI>().AnimDeath();
    }
}
