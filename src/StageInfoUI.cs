/*
 * Builds the stage summary once, at Start. It writes every stage name, then writes each stage's
 * clear result while counting cleared stages and adding up their times. SetClearTime must run
 * before SetMain, because SetMain shows that count and total and saves the count to TempData for
 * the skill screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//显示关卡信息
public class StageInfoUI : MonoBehaviour
{
    [SerializeField] private Animator canvasAnim;

    [SerializeField] private Text[] main;
    #region Main
    private StageResults stageResults;
    private AllStageInfo allStageInfo;
    /// <summary>
    /// The loops compare their int index with this float; stageName, clearTime and both loaded
    /// lists need at least this many entries.
    /// </summary>
    private float allStageInfoStageNum;

    private float stageResultsClearTime;
    private int stageResultsM;
    private int stageResultsS;
    private string stageResultsString = "";
    private int stageCompleteness;
    private float stageClearTime;

    [SerializeField] private GameObject btnPhoto;
    #endregion

    [SerializeField] private Text[] stageName;

    [SerializeField] private Text[] clearTime;

    private void Start()
    {
        stageResults = ReadAllText.StageResults();
        allStageInfo = ReadAllText.AllStageInfo();
        allStageInfoStageNum = allStageInfo.stageNum;

        SetStageName();
        SetClearTime();
        SetMain();
    }

    #region Others
    public void BtnExitInfo()
    {
        if (exitBtnCD) { return; }
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        canvasAnim.SetTrigger("exitInfo");
        // Further presses are ignored until ExitIE clears this flag 0.25 seconds later.
        exitBtnCD = true;
        if (exitCor != null) { StopCoroutine(exitCor); }
        exitCor = StartCoroutine(ExitIE());
    }

    private WaitForSeconds exitWfs = new WaitForSeconds(0.25f);
    private Coroutine exitCor;
    private bool exitBtnCD;
    private IEnumerator ExitIE()
    {
        yield return exitWfs;
        exitBtnCD = false;
    }
    #endregion

    //统计、显示信息
    #region SetText
    private void SetMain()
    {
        main[0].text = "关卡进度    " + stageCompleteness + "/" + allStageInfoStageNum;
        TempData.SetStageCompleteness(stageCompleteness);
        main[1].text = "通关时长    " + FloatToTime(stageClearTime);

        btnPhoto.SetActive(PersistentSingleton<AchievementManager>.Instance.GetUnlock(3));
    }
    private void SetStageName()
    {
        for (int i = 0; i < allStageInfoStageNum; i++)
        {
            stageName[i].text = allStageInfo.stageInfos[i].Name;
        }
    }
    private void SetClearTime()
    {
        for (int i = 0; i < allStageInfoStageNum; i++)
        {
            stageResultsClearTime = stageResults.stageResults[i].ClearTime;

            // A clear time of exactly 3600 is shown as not cleared; the check below also leaves it
            // out of the count and the total.
            if (stageResultsClearTime == 3600f)
            {
                clearTime[i].text = "未通关";
            }
            else if (allStageInfo.stageInfos[i].GameType == 3)
            {
                // GameType 3 shows its raw value with a g suffix instead of a time; it adds
                // nothing to the total time but still counts as cleared.
                clearTime[i].text = stageResultsClearTime + "g";
            }
            else
            {
                clearTime[i].text = FloatToTime(stageResultsClearTime);
            }

            if (stageResultsClearTime < 3600f)
            {
                if (allStageInfo.stageInfos[i].GameType == 3) { stageResultsClearTime = 0f; }
                stageClearTime += stageResultsClearTime;

                stageCompleteness += 1;
            }
        }
    }
    /// <summary>
    /// Example: 125.7 is cut to 125, which gives M 2 and S 5, so the result is 2:05; minutes never
    /// roll over into hours.
    /// </summary>
    private string FloatToTime(float f)
    {
        stageResultsM = (int)f / 60;
        stageResultsS = (int)f - stageResultsM * 60;
        string _s = ":";
        if (stageResultsS < 10) { _s = ":0"; }
        stageResultsString = stageResultsM + _s + stageResultsS;
        return stageResultsString;
    }
    #endregion
}
