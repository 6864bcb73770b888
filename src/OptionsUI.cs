/*
 * Drives the options screen. Init copies saved Options and the dialogue-box flag from TempData
 * into the sliders and toggles, the change handlers apply volume at once, and BtnDone writes
 * everything back through SaveData and TempData. Two control sliders each move a pair of buttons
 * apart, symmetrically, from positions cached in Start. The on flag keeps preview sounds silent
 * while Init fills in values.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsUI : MonoBehaviour
{
    [SerializeField]
    private Animator canvasAnim;
    [SerializeField]
    private Slider bgmSlider;
    [SerializeField]
    private Slider sfxSlider;
    [SerializeField]
    private Toggle floatImg;

    [SerializeField]
    private Toggle freeJump;
    [SerializeField]
    private GameObject freeJumpInfo;
    [SerializeField]
    private Toggle levelTimerOn;
    [SerializeField]
    private Toggle DialogueBoxToggle;

    [Header("Options1")]
    [SerializeField]
    private Animator animOptions1;
    [SerializeField]
    private GameObject control;
    [SerializeField]
    private RectTransform[] controlBtn;
    [SerializeField]
    private Slider[] controlSliders;

    Options options;
    bool on;
    Vector2 controlBtn0V2, controlBtn2V2,controlBtn1V2, controlBtn3V2;
    void Start()
    {
        // Base positions are cached once and ControlBtnSlider offsets from them, so Start must run
        // before Init or any slider callback.
        controlBtn0V2 = new Vector2(controlBtn[0].localPosition.x, controlBtn[0].localPosition.y);
        controlBtn2V2 = new Vector2(controlBtn[2].localPosition.x, controlBtn[2].localPosition.y);
        controlBtn1V2 = new Vector2(controlBtn[1].localPosition.x, controlBtn[1].localPosition.y);
        controlBtn3V2 = new Vector2(controlBtn[3].localPosition.x, controlBtn[3].localPosition.y);
    }
    public void Init()
    {
        options = ReadAllText.Options();
        // Volumes are stored on a 0 to 1 scale and shown on a 0 to 10 scale, so 0.7 becomes 7;
        // BtnDone multiplies by 0.1 to undo this.
        bgmSlider.value = options.BgmVolume * 10;
        sfxSlider.value = options.SfxVolume * 10;
        floatImg.isOn = options.FloatImg;
        freeJump.isOn = options.FreeJump;
        levelTimerOn.isOn = options.LevelTimerOn;
        DialogueBoxToggle.isOn = ((TempData.GetDialogueBox() == 1));
        controlSliders[0].value = options.ControlSlider0;
        controlSliders[1].value = options.ControlSlider1;
        ControlBtnSlider(0);
        ControlBtnSlider(1);

        // This is set last so that setting the controls above, including the ControlBtnSlider
        // calls, plays no preview sounds.
        on = true;
    }
    public void BtnDone()
    {
        // Control slider values are cast to int, which drops any fraction.
        SaveData.SaveCurrentOptions(bgmSlider.value * 0.1f, sfxSlider.value*0.1f, floatImg.isOn,
            freeJump.isOn, levelTimerOn.isOn, (int)controlSliders[0].value, (int)controlSliders[1].value);
        TempData.SetDialogueBox((DialogueBoxToggle.isOn)? 1:0);
        on = false;

        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(1);
        canvasAnim.SetTrigger("exitOptions");
    }
    public void BgmVolumeChanged()
    {
        PersistentSingleton<SoundManager>.Instance.SetBgmVolume(bgmSlider.value * 0.1f);
    }

    public void SfxVolumeChanged()
    {
        PersistentSingleton<SoundManager>.Instance.SetSfxVolume(sfxSlider.value * 0.1f);

        // Plays a sample at the new effects volume, but only once Init has finished.
        if (on)
        {
            PersistentSingleton<SoundManager>.Instance.PlaySystemSE(3);
        }
    }
    public void PlaySE()
    {
        if (on)
        {
            PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        }
    }
    public void FreeJumpEnter()
    {
        freeJumpInfo.SetActive(true);
    }
    public void FreeJumpExit()
    {
        freeJumpInfo.SetActive(false);
    }

    public void BtnToG1()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        animOptions1.SetTrigger("g1");
        control.SetActive(true);
    }
    public void BtnToG0()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        animOptions1.SetTrigger("g0");
        control.SetActive(false);
    }
    public void ControlBtnSlider(int i)
    {
        PlaySE();
        // Slider 0 pushes buttons 0 and 2 apart, and slider 1 does the same for buttons 1 and 3,
        // at 4 units per step. A value of 5 moves one button 20 units right and the other 20 units
        // left of its cached spot. Any other i moves nothing but still plays the click.
        switch (i)
        {
            case 0:
                controlBtn[0].localPosition = new Vector2(controlBtn0V2.x +controlSliders[0].value * 4, controlBtn0V2.y);
                controlBtn[2].localPosition = new Vector2(controlBtn2V2.x - controlSliders[0].value * 4, controlBtn2V2.y);
                break;
            case 1:
                controlBtn[1].localPosition = new Vector2(controlBtn1V2.x + controlSliders[1].value * 4, controlBtn1V2.y);
                controlBtn[3].localPosition = new Vector2(controlBtn3V2.x - controlSliders[1].value * 4, controlBtn3V2.y);
                break;
        }
    }
}
