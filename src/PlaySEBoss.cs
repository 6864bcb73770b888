/*
 * An animator state behaviour that plays its clip through SoundManager.PlayBossSE each time the
 * state is entered; with no clip set it does nothing.
 */
using UnityEngine;

public class PlaySEBoss : StateMachineBehaviour
{
    [SerializeField]
    AudioClip Sfx;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Sfx != null)
        {
            Singleton<SoundManager>.Instance.PlayBossSE(Sfx);
        }
    }
}
