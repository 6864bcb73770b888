/*
 * Unlocks achievements when certain stages are cleared, saves them and shows a timed popup.
 * StageCleard maps a stage to an achievement index and rereads the saved data. Only if that flag
 * is still 0 does it set the flag, save and call UnlockAchievementUI. The popup fades after five
 * seconds, except index 3, which chains into a second popup for index 1003. GetUnlock answers from
 * the copy loaded in Start and refreshed by StageCleard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager : PersistentSingleton<AchievementManager>
{
    [SerializeField] Text achievementText;
    [SerializeField] Animator animator;
    [SerializeField] AudioClip se;

    /// <summary>
    /// One cached wait, reused by both coroutines below.
    /// </summary>
    private readonly WaitForSeconds wfs = new WaitForSeconds(5f);

    private Coroutine bufferedFillingCoroutine;
    private Achievements achievements;

    private void Start()
    {
        achievements = ReadAllText.Achievements();
    }
   public void StageCleard(int stageID)
   {
        // Stages without a case keep -1 and unlock nothing.
        int id = -1;
        switch(stageID)
        {
            case 0: // kou zou long 后盾·阿布德尔
                id = 0;
            break;
            case 1: // forest 森林·花京院典明
                id = 1;
            break;
            case 2: // start tower 星辰之塔·波魯納雷夫
                id = 2;
            break;
            case 18: // Hungry God 通关解锁最终BOSS；迪奥BOSS：隐式角色
                id = 3;
            break;            
        }
        if(id != -1)
        {
            // Reloads before checking, so the test sees the saved state rather than the copy taken
            // in Start.
            achievements = ReadAllText.Achievements();
            if(achievements.Unlocks[id]== 0)//尚未解锁 解锁
            {
                achievements.Unlocks[id] = 1;
                SaveData.SaveAchievement(achievements);
                //展示UI
                UnlockAchievementUI(id);
            }
        }        
   }

    public bool GetUnlock( int achievementID)
    {
        if (achievements.Unlocks[achievementID]!=0)//已解锁
        {
            return true;
        }
        return false;
    }

    private void UnlockAchievementUI(int id)
    {
        // Stopping the earlier timer lets a new popup run its full five seconds instead of being
        // closed by an older fade.
        if (bufferedFillingCoroutine != null)
        {
            StopCoroutine(bufferedFillingCoroutine);
        }
        PersistentSingleton<SoundManager>.Instance.PlaySE(se, transform.position);        
        bool next = false;
        switch(id)
        {
            case 0: // kou zou long 后盾·阿布德尔
                achievementText.text = "解锁角色：阿布德尔";
            break;
            case 1: // forest 森林·花京院典明
                achievementText.text = "解锁角色：花京院典明";
                break;
            case 2: // start tower 星辰之塔·波魯納雷夫
                achievementText.text = "解锁角色：波魯納雷夫";
                break;
            case 3: // Hungry God 通关解锁最终BOSS；迪奥BOSS：隐式角色
                achievementText.text = "解锁角色：迪奧";
                next = true;
                break;
            case 1003: 
                achievementText.text = "解锁照片：星辰十字军";
                break;
        }
        animator.SetTrigger("on");
        if (next)
        {
            // Index 3 plus 1000 gives 1003, so the second message follows five seconds later.
            bufferedFillingCoroutine = StartCoroutine(PlayNextPart(id + 1000));
        }
        else
        {
            bufferedFillingCoroutine = StartCoroutine(FadeOut());
        }
        
    }

    IEnumerator FadeOut()
    {
        yield return wfs;
        animator.SetTrigger("off");
    }

    IEnumerator PlayNextPart(int id)
    {
        yield return wfs;
        UnlockAchievementUI(id);
    }
}
