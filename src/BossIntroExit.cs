/*
 * When its animator state is left, calls SleepFalse on the AI found on the animator's object or
 * its parents.
 */
using UnityEngine;

public class BossIntroExit : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        AI ai = animator.GetComponentInParent<AI>();
        ai.SleepFalse();
    }
}
