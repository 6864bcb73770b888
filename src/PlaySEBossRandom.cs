using UnityEngine;

public class PlaySEBossRandom : StateMachineBehaviour
{
    public AudioClip[] Sfx;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The int overload leaves out the top value, so every clip can be picked; an empty Sfx
        // throws.
        int i = Random.Range(0, Sfx.Length);
        AudioClip a = Sfx[i];
        // The Unit must be on the same object as the Animator, not on a parent.
        animator.GetComponent<Unit>().soundManager.PlayBossSE(a);
    }
}
