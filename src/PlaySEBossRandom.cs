/*
 * On entering its animator state, plays one clip picked at random from Sfx through the sound
 * manager's PlayBossSE. The integer Random.Range excludes Sfx.Length, so the index stays inside
 * the array.
 */
using UnityEngine;

public class PlaySEBossRandom : StateMachineBehaviour
{
    public AudioClip[] Sfx;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int i = Random.Range(0, Sfx.Length);
        PersistentSingleton<SoundManager>.Instance.PlayBossSE(Sfx[i]);
    }
}
