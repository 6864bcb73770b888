/*
 * Runs the stage-select screen and plays the menu music at start. SetStage records the chosen
 * stage and plays its boss line if one is assigned. The buttons play a system sound and set canvas
 * triggers, and BtnOK also stores stageID in TempData.
 */
using UnityEngine;

//选关界面场控
public class StageSelectUI : MonoBehaviour
{
    [SerializeField] private int stageID;
    [SerializeField] private Animator canvasAnim;
    [SerializeField] private OptionsUI optionsUI;

    [SerializeField] private AudioClip[] bossAnswer;

    private void Start()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBGM("menu");
    }

    public void SetStage(int id)
    {
        stageID = id;
        // bossAnswer needs an entry for every id passed in; a null entry plays nothing.
        if (bossAnswer[id] != null)
        {
            PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossAnswer[id]);
        }
    }

    public void BtnInfo()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        canvasAnim.SetTrigger("toInfo");
    }

    public void BtnOptions()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        canvasAnim.SetTrigger("toOptions");
        optionsUI.Init();
    }

    public void BtnOK()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(0);
        canvasAnim.SetTrigger("toCharacter");
        TempData.SetStageID(stageID);
    }
}
