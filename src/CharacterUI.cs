/*
 * Runs the character select screen. Start restores the chosen character and skin from TempData,
 * and SetCharacterInfo fills the portrait and title images from sprite arrays indexed by character
 * ID. Lock overlays follow AchievementManager. Button handlers change the character or skin, save
 * the choice to TempData and call SetCharacterInfo again to redraw. Leaving goes back through the
 * menu animator, and starting a level hands off to LoadingUI.Exit or, when level is set, to
 * MenuUI.Restart2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUI : MonoBehaviour
{
    [SerializeField]
    private bool level = false;
    [SerializeField]
    private AudioClip[] charAnswer;
    [SerializeField]
    private Animator animator;
    [Header("UI")]
    [SerializeField]
    private Animator canvasAnim;
    [SerializeField]
    private Animator menuUI;
    [Header("CharacterUI")]
    [SerializeField]
    private Image[] imgChar;
    [SerializeField]
    private Sprite[] imgChars;
    [SerializeField]
    private Image imgT0;
    [SerializeField]
    private Sprite[] imgT0s;
    [SerializeField]
    private Image imgT1;
    [SerializeField]
    private Sprite[] imgT1s;
    [Header("Lock")]
    [SerializeField]
    private Image[] lockChar;
    [SerializeField]
    private GameObject btnUpgrade;

    [Header("Skin")]
    [SerializeField]
    private Sprite[] tanS;
    [SerializeField]
    private GameObject skinUI;
    [SerializeField]
    private Image skinCheckmark;
    [SerializeField]
    private RectTransform[] btnSkinTransform;

    [SerializeField]
    private CanvasGroup howToPlayGroup;
    [SerializeField]
    private Text howToPlay;

    int characterID;
    int skinID;

    void Start()
    {
        // Both IDs must be read before SetCharacterInfo, which uses them as array indexes.
        characterID = TempData.GetCharacterID();
        skinID = TempData.GetSkinIDTan();
        SetCharacterInfo();
        SetLock();
    }
    #region 角色切换
    //角色切换
    public void SetCharacterInfo()
    {
        // characterID indexes imgT0s, imgT1s and imgChars directly, so each array needs an entry
        // for every selectable ID.
        imgT0.sprite = imgT0s[characterID];
        imgT1.sprite = imgT1s[characterID];
        imgChar[0].sprite = imgChars[characterID];
        // Only character 5 shows the skin panel and hides the upgrade button. Character 7 hides
        // both, and every other ID shows the upgrade button.
        if(characterID == 5)
        {
            skinUI.SetActive(true);
            btnUpgrade.SetActive(false);
            //detail text
            string skinDetail = "地面C：头槌";
            if (skinID== 1)
            {
                imgChar[0].sprite = tanS[0];
                skinDetail = "空中A：贰之型 水车\n地面C：壹之型 水面斩击\n空中C：捌之型 滝壶";
            }
            // The checkmark moves onto the button for the current skin, so btnSkinTransform needs
            // an entry for every skinID value.
            skinCheckmark.rectTransform.position = btnSkinTransform[skinID].position;

            howToPlay.text = skinDetail;
        }
        else if(characterID == 7)
        {
            skinUI.SetActive(false);
            btnUpgrade.SetActive(false);
        }
        else
        {
            skinUI.SetActive(false);
            btnUpgrade.SetActive(true);
        }
        // This is copied after the skin override, so the second image shows the skin sprite too.
        imgChar[1].sprite = imgChar[0].sprite;
        animator.SetTrigger("select");
    }

    private void SetLock()
    {
        for (int i = 0; i < lockChar.Length; i++)
        {
            // Lock overlay i is shown when AchievementManager reports index i as not unlocked.
            lockChar[i].gameObject.SetActive(!PersistentSingleton<AchievementManager>.Instance.GetUnlock(i));
        }
    }

    public void BtnChar(int id)
    {
        // Reselecting the current character does nothing, so the voice line and select animation
        // don't replay.
        if(id == characterID)
        {
            return;
        }

        PersistentSingleton<SoundManager>.Instance.PlayPlayerAudio(charAnswer[id]);
        characterID = id;
        TempData.SetCharacterID(characterID);
        // The skin ID is read again from TempData on each switch rather than kept from the
        // previous character.
        skinID = TempData.GetSkinIDTan();
        SetCharacterInfo();
    }

    //皮肤切换
    public void BtnSkin(int id)
    {
        if (id == skinID)
        {
            return;
        }
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        skinID = id;
        TempData.SetSkinIDTan(skinID);
        SetCharacterInfo();
    }

    //切换UI
    public void BtnCharBack()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        canvasAnim.SetTrigger("CharBack");
        // menuUI may be left unassigned, in which case only the canvas goes back.
        if (menuUI != null)
        {
            menuUI.SetTrigger("on");
        }
    }
    public void BtnToLevel()
    {
        if (level)
        {
            // With level set, menuUI must be assigned and must carry a MenuUI component.
            menuUI.GetComponent<MenuUI>().Restart2();
        }
        else
        {
            PersistentSingleton<SoundManager>.Instance.PlaySystemSE(0);
            //嵌入关卡选择
            TempData.LoadLevel();

            // The switch has only a default branch, so every character leads to LoadingUI.Exit.
            switch (characterID)
            {
                default:
                    Singleton<LoadingUI>.Instance.Exit();
                    break;
            }
        }
    }
    public void BtnHowToPlayGroup(bool hide)
    {
        // Only alpha changes; the group's other settings stay as they are.
        howToPlayGroup.alpha = (hide)? 0:1;
    }

    public void BtnUpgrade()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        animator.SetTrigger("upgrade");
        // SkillMenu is refreshed for the current characterID.
        Singleton<SkillMenu>.Instance.Refresh(characterID);
    }
    #endregion
}
