/*
 * Plays the transition into a level. Exit reads the stage ID from TempData, picks the stage sprite
 * and uses the stage table loaded in Start to choose which of two panels to show. For GameType 0
 * it also fills the radar and letter grades. It then fires the exit animations and sound and
 * starts the scene load, holding activation back for two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : Singleton<LoadingUI>
{
    [SerializeField]
    private Animator canvasAnim;
    [SerializeField]
    private Animator animator;

    [Header("DemonSlayer")]
    [SerializeField]
    private AudioClip loadingSE;
    [SerializeField]
    private Image dsChar,dsChar3;
    [SerializeField]
    private Sprite[] dsChars;
    [SerializeField]
    private GameObject[] rbGo;

    [Header("jojoPanel")]
    [SerializeField]
    private Radar radar;
    [SerializeField]
    private Text[] panelText;

    private AllStageInfo allStageInfo;

    void Start()
    {
        // Exit indexes this table, so Exit must not run before Start has loaded it.
        allStageInfo = ReadAllText.AllStageInfo();
    }
    public void Exit()
    {
        //判断角色
        int stageId = TempData.GetStageID();
        dsChar.sprite = dsChar3.sprite = dsChars[stageId];
        
        //判断面具类别
        int mask = allStageInfo.stageInfos[stageId].GameType;
        if (mask == 0)
        {
            //专家模式
            rbGo[0].SetActive(true);
            rbGo[1].SetActive(false);
            // The radar gets 6 minus each stat while the text gets a letter. A stat of 1 shows as
            // A with radar value 5, and 0 shows as ? with radar value 6.
            radar.SetRadar(
                (6 - allStageInfo.stageInfos[stageId].DestructivePower),
                (6 - allStageInfo.stageInfos[stageId].Speed),
                (6 - allStageInfo.stageInfos[stageId].Range),
                (6 - allStageInfo.stageInfos[stageId].Persistence),
                (6 - allStageInfo.stageInfos[stageId].Precision),
                (6 - allStageInfo.stageInfos[stageId].DevelopmentalPotential)
                );
            panelText[0].text = IntToString(allStageInfo.stageInfos[stageId].DestructivePower);
            panelText[1].text = IntToString(allStageInfo.stageInfos[stageId].Speed);
            panelText[2].text = IntToString(allStageInfo.stageInfos[stageId].Range);
            panelText[3].text = IntToString(allStageInfo.stageInfos[stageId].Persistence);
            panelText[4].text = IntToString(allStageInfo.stageInfos[stageId].Precision);
            panelText[5].text = IntToString(allStageInfo.stageInfos[stageId].DevelopmentalPotential);
        }
        else if (mask == 1)
        {
            //大师模式
            rbGo[0].SetActive(false);
            rbGo[1].SetActive(true);
        }
        else
        {
            //平民模式
            rbGo[0].SetActive(false);
            rbGo[1].SetActive(false);
        }
        animator.SetTrigger("exit");
        PersistentSingleton<SoundManager>.Instance.PlaySE(loadingSE, transform.position);
        canvasAnim.SetTrigger("exit");
        StartCoroutine(LoadCoroutine());
    }
    IEnumerator LoadCoroutine()
    {

        AsyncOperation loadingOperation = LoadScene.Level();
        // Blocking activation lets the load go on in the background while the exit animation
        // plays. Unity holds such a load near 90% progress until activation is allowed again.
        loadingOperation.allowSceneActivation = false;
        yield return new WaitForSeconds(2f);
        loadingOperation.allowSceneActivation = true;
    }
    /// <summary>
    /// Maps 0 to 5 onto ?, then A through E; any other value yields an empty string.
    /// </summary>
    private string IntToString(int i)
    {
        switch (i)
        {
            case 0:
                return "?";
            case 1:
                return "A";
            case 2:
                return "B";
            case 3:
                return "C";
            case 4:
                return "D";
            case 5:
                return "E";
            default:
                return "";
        }
    }
}
