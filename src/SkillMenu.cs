/*
 * Runs the skill screen for one character at a time. Start loads the skill table. Refresh works
 * out the remaining points as stage completeness minus the costs of unlocked skills and then sets
 * up the ten nodes. BtnPurchase stores an unlock and calls Refresh again. Points are not kept
 * between calls; each Refresh recomputes them from TempData. Only character IDs 0 to 4 and 6 have
 * branches; any other ID subtracts nothing and leaves all ten nodes active with the content they
 * already had.
 */
using UnityEngine;
using UnityEngine.UI;

//技能界面场控
public class SkillMenu : Singleton<SkillMenu>
{
    [Header("SkillMenu")]
    [SerializeField] private Animator animCharacterUI;

    #region Header
    [Header("Header")]
    [SerializeField] private Text skillPointCount;
    /// <summary>
    /// Read from TempData, where StageInfoUI stores the number of cleared stages; each cleared
    /// stage is worth one point.
    /// </summary>
    private int stageCompleteness;
    private int skillPoint;
    #endregion

    #region Nodes
    [Header("Nodes")]
    [SerializeField] private SkillNode[] skillNodes;
    #endregion

    #region Collection
    [Header("Collection")]
    [SerializeField] private Sprite[] charJotIcons;
    [SerializeField] private Sprite[] charKakIcons;
    [SerializeField] private Sprite[] charPolIcons;
    [SerializeField] private Sprite[] charAvdIcons;
    [SerializeField] private Sprite[] charDioIcons;
    [SerializeField] private Sprite[] charJlnIcons;
    #endregion

    private AllSkillInfo allSkillInfo;
    /// <summary>
    /// Kept so that BtnPurchase knows which skill table and which unlock flags to use.
    /// </summary>
    private int characterID;

    private void Start()
    {
        // Refresh and BtnPurchase index allSkillInfo, so neither may run before this Start has
        // loaded it.
        allSkillInfo = ReadAllText.AllSkillInfo();
    }

    //获取数据，设置技能
    public void Refresh(int charID)
    {
        characterID = charID;
        stageCompleteness = TempData.GetStageCompleteness();
        // Example: with a completeness of 5 and unlocked skills costing 1 and 2, skillPoint ends
        // at 2.
        skillPoint = stageCompleteness;
        // This pass must finish before the node loop below, because each node's state compares its
        // cost with the final remaining points.
        for (int i = 0; i < 10; i++)
        {
            if (charID == 0)
            {
                if (TempData.GetJotSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.jotSkillInfo[i].Cost;
                }
            }
            else if (charID == 1)
            {
                if (TempData.GetKakSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.kakSkillInfo[i].Cost;
                }
            }
            else if (charID == 2)
            {
                if (TempData.GetPolSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.polSkillInfo[i].Cost;
                }
            }
            else if (charID == 3)
            {
                if (TempData.GetAvdSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.avdSkillInfo[i].Cost;
                }
            }
            else if (charID == 4)
            {
                if (TempData.GetDioSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.dioSkillInfo[i].Cost;
                }
            }
            else if (charID == 6)
            {
                if (TempData.GetJlnSkillUnlocked(i) == 1)
                {
                    skillPoint -= allSkillInfo.jlnSkillInfo[i].Cost;
                }
            }
        }

        for (int i = 0; i < 10; i++)
        {
            // Each node is reactivated first, so a node hidden for a character with fewer skills
            // shows up again for one with more.
            skillNodes[i].gameObject.SetActive(true);
            if (charID == 0)
            {
                // Characters 0 and 6 use all ten nodes, so this check never hides one for them.
                // Characters 1 and 3 show seven nodes, 2 shows eight and 4 shows nine.
                if (i > 9)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    // Each character's icon array needs a sprite for every node shown for that
                    // character.
                    skillNodes[i].SetNode(charJotIcons[i], allSkillInfo.jotSkillInfo[i].Cost, allSkillInfo.jotSkillInfo[i].Description);

                    if (TempData.GetJotSkillUnlocked(i) == 1)
                    {
                        // State 0 means the skill is owned. Otherwise the state is 1 when the cost
                        // is more than the remaining points (in the example, a cost of 3 with 2
                        // points left) and 2 when the skill can be bought.
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.jotSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
            // This is a plain if, not else if, but charID can match only one branch, so the result
            // is the same.
            if (charID == 1)
            {
                if (i > 6)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    skillNodes[i].SetNode(charKakIcons[i], allSkillInfo.kakSkillInfo[i].Cost, allSkillInfo.kakSkillInfo[i].Description);
                    if (TempData.GetKakSkillUnlocked(i) == 1)
                    {
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.kakSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
            else if (charID == 2)
            {
                if (i > 7)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    skillNodes[i].SetNode(charPolIcons[i], allSkillInfo.polSkillInfo[i].Cost, allSkillInfo.polSkillInfo[i].Description);
                    if (TempData.GetPolSkillUnlocked(i) == 1)
                    {
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.polSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
            else if (charID == 3)
            {
                if (i > 6)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    skillNodes[i].SetNode(charAvdIcons[i], allSkillInfo.avdSkillInfo[i].Cost, allSkillInfo.avdSkillInfo[i].Description);
                    if (TempData.GetAvdSkillUnlocked(i) == 1)
                    {
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.avdSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
            else if (charID == 4)
            {
                if (i > 8)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    skillNodes[i].SetNode(charDioIcons[i], allSkillInfo.dioSkillInfo[i].Cost, allSkillInfo.dioSkillInfo[i].Description);
                    if (TempData.GetDioSkillUnlocked(i) == 1)
                    {
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.dioSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
            else if (charID == 6)
            {
                if (i > 9)
                {
                    skillNodes[i].gameObject.SetActive(false);
                }
                else
                {
                    skillNodes[i].SetNode(charJlnIcons[i], allSkillInfo.jlnSkillInfo[i].Cost, allSkillInfo.jlnSkillInfo[i].Description);
                    if (TempData.GetJlnSkillUnlocked(i) == 1)
                    {
                        skillNodes[i].SetState(0);
                    }
                    else if (allSkillInfo.jlnSkillInfo[i].Cost > skillPoint)
                    {
                        skillNodes[i].SetState(1);
                    }
                    else
                    {
                        skillNodes[i].SetState(2);
                    }
                }
            }
        }

        // Called last, so the label matches the points used for the node states just set.
        UpdateSkillPoints();
    }

    private void UpdateSkillPoints()
    {
        skillPointCount.text = skillPoint + "";
    }

    /// <summary>
    /// Plays the same system sound 2 as the purchase button before setting upgradeBack on the
    /// character UI animator.
    /// </summary>
    public void BtnBack()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        animCharacterUI.SetTrigger("upgradeBack");
    }

    //解锁技能
    public void BtnPurchase(int id)
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(2);
        // Affordability is not checked here; SetState(1) has already disabled the purchase button
        // of every node that costs more than the remaining points.
        if (characterID == 0)
        {
            skillPoint -= allSkillInfo.jotSkillInfo[id].Cost;
            // Refresh reads the stored unlock flag, so the flag must be written before Refresh
            // runs. Refresh then recomputes skillPoint from scratch and replaces the subtraction
            // above.
            TempData.SetJotSkillUnlocked(id, 1);
        }
        else if (characterID == 1)
        {
            skillPoint -= allSkillInfo.kakSkillInfo[id].Cost;
            TempData.SetKakSkillUnlocked(id, 1);
        }
        else if (characterID == 2)
        {
            skillPoint -= allSkillInfo.polSkillInfo[id].Cost;
            TempData.SetPolSkillUnlocked(id, 1);
        }
        else if (characterID == 3)
        {
            skillPoint -= allSkillInfo.avdSkillInfo[id].Cost;
            TempData.SetAvdSkillUnlocked(id, 1);
        }
        else if (characterID == 4)
        {
            skillPoint -= allSkillInfo.dioSkillInfo[id].Cost;
            TempData.SetDioSkillUnlocked(id, 1);
        }
        else if (characterID == 6)
        {
            skillPoint -= allSkillInfo.jlnSkillInfo[id].Cost;
            TempData.SetJlnSkillUnlocked(id, 1);
        }
        Refresh(characterID);
    }
}
