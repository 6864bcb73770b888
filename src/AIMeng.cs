/*
 * Runs a boss whose decision always selects its music attack. In that attack it faces the player,
 * pauses the background music, plays a sound and shows the stave object, and the animation's exit
 * event resumes the music. AnimAttackFire fires a heart gunner with a sound, the intro starts a
 * dialogue, and Victory chooses its line by the charID read in Start.
 */
using UnityEngine;

public class AIMeng : AI
{
    [Header("AIMeng")]
    [SerializeField]
    private AudioClip[] bossAction;

    [SerializeField]
    private GunnerPosition gunnerAttackHeart1;

    [SerializeField]
    private GameObject stave;

    private void Start()
    {
        GetCharID();
    }

    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        actionSelect = 1;

        if (actionSelect == 0)
        {
            LookAtTarget(AlertTarget);
            SetTriggerAttack();
        }
        else if (actionSelect == 1)
        {
            LookAtTarget(AlertTarget);
            SetTriggerMoveAttack();
            PersistentSingleton<SoundManager>.Instance.PauseBGM();
            PersistentSingleton<SoundManager>.Instance.PlaySE(bossAction[1], transform.position);
            stave.SetActive(true);
        }
    }

    private void AnimAttackFire()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySE(bossAction[0], transform.position);
        gunnerAttackHeart1.Fire(true);
    }

    /// <summary>
    /// Restores the music that was paused when the move attack began.
    /// </summary>
    private void AnimMoveAttackExit()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBGM1();
    }

    public override void BossIntroEnter()
    {
        SetTriggerIntro();
        PersistentSingleton<SoundManager>.Instance.PlayBossSECC(1.5f);
        Singleton<DialogueBox>.Instance.StartDialogue(220);
    }

    public override void Victory()
    {
        base.Victory();
        PersistentSingleton<SoundManager>.Instance.PlayBossSECC(1.5f);
        // charID comes from GetCharID in Start; any value other than 0 or 1 starts no dialogue.
        switch (charID)
        {
            case 0:
                Singleton<DialogueBox>.Instance.StartDialogueCustom("");
                break;
            case 1:
                Singleton<DialogueBox>.Instance.StartDialogueCustom("");
                break;
        }
    }

    public override void Deathrattle()
    {
    }
}
