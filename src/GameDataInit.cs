/*
 * Builds the game's stage table and skill tables from values written directly into switch
 * statements, and saves each as a JSON file under Application.dataPath/Resources/Data. Start runs
 * two independent builders. One fills a 34-entry stage array, and the other fills six 10-entry
 * skill arrays. Each builder passes its filled container to JsonUtility.ToJson and then to
 * CreateText for writing. The two builders share no fields and write to different files, so their
 * order in Start does not change either output.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Holds no fields and exposes no members; all of its work happens once, from Unity's Start
/// message, when a GameObject carrying this component becomes active in a scene.
/// </summary>
public class GameDataInit : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once before the component's first frame update, so both JSON files are
    /// regenerated each time an object with this component starts in a scene.
    /// </summary>
    private void Start()
    {
        RefreshAllStageInfo();
        RefreshAllSkillInfo();
    }
    /// <summary>
    /// Fills one StageInfo per stage index, using per-iteration defaults that a switch case then
    /// overrides, and serializes the whole set as AllStageInfo.json.
    /// </summary>
    private void RefreshAllStageInfo()
    {
        // Both the array length and the recorded stageNum come from this value, and the switch
        // below has a case for each index 0 through 33. If this were raised, the extra indices
        // would get only the defaults set at the top of the loop.
        int stageCount = 34;
        // The array index is the stage's position in the saved JSON, so each case number below
        // sets which slot its values land in.
        AllStageInfo allList = new AllStageInfo { stageNum = stageCount, stageInfos = new StageInfo[stageCount] };
        for (int i = 0; i < stageCount; i++)
        {
            // These locals are re-declared on every pass, so a stage keeps only the overrides in
            // its own case, and nothing carries over from the previous stage.
            string _name = "";
            // Defaults to the loop index, so stage 5 gets 5 and stage 20 gets 20. Only case 32
            // replaces it, with 100.
            int _getEnergy = i;
            // Every stage uses 2.5 except case 12, which sets 12.5.
            float _playerSpeed = 2.5f;
            // No case changes this, so every stage is saved with 7.
            float _scale = 7;
            string _getSceneName = "";
            // The cases that leave the six item counts untouched set this to 1, 2 or 3 instead.
            // Stages 0 to 19, 25, 27, 28 and 31 keep 0.
            int _getDifficultyLvl = 0;
            // Each of the six counts defaults to 1. A stage whose case sets only a name, scene and
            // difficulty, such as 20 to 24, 26, 29, 30, 32 and 33, is saved with 1 for all six.
            int _getfairyNum = 1;
            int _getCagesNum = 1;
            int _getSwordsNum = 1;
            int _getArmorNum = 1;
            int _getPoopsNum = 1;
            int _getCandlesNum = 1;
            // Case 5 traces to energy 5, speed 2.5, scale 7, difficulty 0, and counts of 4, 4, 1,
            // 2, 4 and 2 in constructor order. Case 20 gives energy 20, difficulty 1 and a count
            // of 1 for each of the six.
            switch (i)
            {
                case 0:
                    _name = "阿布德尔";
                    _getSceneName = "Jail0";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 3;
                    _getArmorNum = 2;
                    _getPoopsNum = 3;
                    _getCandlesNum = 4;
                    break;
                case 1:
                    _name = "花京院典明";
                    _getSceneName = "Clinic0";
                    _getfairyNum = 3;
                    _getCagesNum = 2;
                    _getSwordsNum = 1;
                    _getArmorNum = 2;
                    _getPoopsNum = 3;
                    _getCandlesNum = 4;
                    break;
                case 2:
                    _name = "波魯納雷夫";
                    _getSceneName = "Polnareff";
                    _getfairyNum = 3;
                    _getCagesNum = 1;
                    _getSwordsNum = 3;
                    _getArmorNum = 2;
                    _getPoopsNum = 2;
                    _getCandlesNum = 3;
                    break;
                case 3:
                    _name = "暗青の月";
                    // Scene names repeat across stages. Stages 3, 4, 9, 11 and 24 all use this
                    // one, so a scene name does not identify a stage.
                    _getSceneName = "Boss1";
                    _getfairyNum = 3;
                    _getCagesNum = 3;
                    _getSwordsNum = 3;
                    _getArmorNum = 2;
                    _getPoopsNum = 3;
                    _getCandlesNum = 4;
                    break;
                case 4:
                    _name = "力";
                    _getSceneName = "Boss1";
                    _getfairyNum = 2;
                    _getCagesNum = 4;
                    _getSwordsNum = 4;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 5;
                    break;
                case 5:
                    _name = "呪いの迪波";
                    _getSceneName = "Boss";
                    _getfairyNum = 4;
                    _getCagesNum = 4;
                    _getSwordsNum = 1;
                    _getArmorNum = 2;
                    _getPoopsNum = 4;
                    _getCandlesNum = 2;
                    break;
                case 6:
                    _name = "黄の節制";
                    _getSceneName = "Boss2";
                    _getfairyNum = 4;
                    _getCagesNum = 3;
                    _getSwordsNum = 5;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 4;
                    break;
                case 7:
                    _name = "皇帝与倒吊男";
                    _getSceneName = "Emperor&HangedMan0";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 2;
                    _getArmorNum = 3;
                    _getPoopsNum = 5;
                    _getCandlesNum = 5;
                    break;
                case 8:
                    _name = "運命の車輪";
                    _getSceneName = "Boss2";
                    _getfairyNum = 2;
                    _getCagesNum = 4;
                    _getSwordsNum = 4;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 4;
                    break;
                case 9:
                    _name = "恩雅婆婆";
                    _getSceneName = "Boss1";
                    _getfairyNum = 4;
                    _getCagesNum = 5;
                    _getSwordsNum = 1;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 5;
                    break;
                case 10:
                    _name = "死神13";
                    _getSceneName = "PetShop0";
                    _getfairyNum = 3;
                    _getCagesNum = 3;
                    _getSwordsNum = 5;
                    _getArmorNum = 2;
                    _getPoopsNum = 4;
                    _getCandlesNum = 2;
                    break;
                case 11:
                    _name = "審判";
                    _getSceneName = "Boss1";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 3;
                    _getArmorNum = 2;
                    _getPoopsNum = 4;
                    _getCandlesNum = 4;
                    break;
                case 12:
                    _name = "女教皇";
                    _getSceneName = "Boss2";
                    // This is the only stage that changes the 2.5 default speed.
                    _playerSpeed = 12.5f;
                    _getfairyNum = 3;
                    _getCagesNum = 2;
                    _getSwordsNum = 1;
                    _getArmorNum = 1;
                    _getPoopsNum = 4;
                    _getCandlesNum = 4;
                    break;
                case 13:
                    _name = "恩多爾";
                    _getSceneName = "Boss";
                    _getfairyNum = 3;
                    _getCagesNum = 2;
                    _getSwordsNum = 1;
                    _getArmorNum = 2;
                    _getPoopsNum = 4;
                    _getCandlesNum = 4;
                    break;
                case 14:
                    _name = "阿努比斯";
                    _getSceneName = "Emperor&HangedMan0";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 5;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 3;
                    break;
                case 15:
                    _name = "玛莱雅";
                    _getSceneName = "PetShop0";
                    _getfairyNum = 5;
                    _getCagesNum = 5;
                    _getSwordsNum = 2;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 5;
                    break;
                case 16:
                    _name = "地獄の門番";
                    _getSceneName = "PetShop0";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 4;
                    _getArmorNum = 3;
                    _getPoopsNum = 5;
                    _getCandlesNum = 3;
                    break;
                case 17:
                    _name = "亜空の瘴気";
                    _getSceneName = "VanillaIce0";
                    _getfairyNum = 2;
                    _getCagesNum = 2;
                    _getSwordsNum = 4;
                    _getArmorNum = 3;
                    _getPoopsNum = 3;
                    _getCandlesNum = 4;
                    break;
                case 18:
                    _name = "迪奧";
                    _getSceneName = "Boss";
                    _getfairyNum = 1;
                    _getCagesNum = 1;
                    _getSwordsNum = 3;
                    _getArmorNum = 1;
                    _getPoopsNum = 2;
                    _getCandlesNum = 2;
                    break;
                case 19:
                    _name = "辛红辣椒";
                    _getSceneName = "RedHot0";
                    _getfairyNum = 1;
                    _getCagesNum = 1;
                    _getSwordsNum = 1;
                    _getArmorNum = 1;
                    _getPoopsNum = 3;
                    _getCandlesNum = 1;
                    break;
                case 20:
                    // From here on, several cases set a difficulty level and leave the item counts
                    // at their default of 1.
                    _name = "富冈义勇";
                    _getSceneName = "dsBoss";
                    _getDifficultyLvl = 1;
                    break;
                case 21:
                    _name = "锖兔";
                    _getSceneName = "dsBoss";
                    _getDifficultyLvl = 1;
                    break;
                case 22:
                    _name = "亢金龙";
                    _getSceneName = "dsBoss";
                    _getDifficultyLvl = 2;
                    break;
                case 23:
                    _name = "大魔王クッパ";
                    _getSceneName = "Boss2";
                    _getDifficultyLvl = 2;
                    break;
                case 24:
                    _name = "洛克人";
                    _getSceneName = "Boss1";
                    _getDifficultyLvl = 2;
                    break;
                case 25:
                    _name = "布加拉提";
                    _getSceneName = "LottaFeroce";
                    _getfairyNum = 1;
                    _getCagesNum = 1;
                    _getSwordsNum = 3;
                    _getArmorNum = 4;
                    _getPoopsNum = 3;
                    _getCandlesNum = 4;
                    break;
                case 26:
                    _name = "雷克斯诺";
                    _getSceneName = "Clinic0";
                    _getDifficultyLvl = 2;
                    break;
                case 27:
                    _name = "托比歐";
                    // Cases 27 and 31 both store this literal scene name rather than an empty one.
                    _getSceneName = "none";
                    _getfairyNum = 1;
                    _getCagesNum = 1;
                    _getSwordsNum = 5;
                    _getArmorNum = 5;
                    // Stage 27 is the only stage with zero for these two counts. Every other stage
                    // has at least 1.
                    _getPoopsNum = 0;
                    _getCandlesNum = 0;
                    break;
                case 28:
                    _name = "白色相簿";
                    _getSceneName = "LottaFeroce";
                    _getfairyNum = 1;
                    _getCagesNum = 3;
                    _getSwordsNum = 3;
                    _getArmorNum = 1;
                    _getPoopsNum = 5;
                    _getCandlesNum = 5;
                    break;
                case 29:
                    _name = "猗窩座";
                    _getSceneName = "dsBoss";
                    _getDifficultyLvl = 1;
                    break;
                case 30:
                    _name = "瓦姆乌";
                    _getSceneName = "Awake";
                    _getDifficultyLvl = 2;
                    break;
                case 31:
                    _name = "吉良吉影";
                    _getSceneName = "none";
                    _getfairyNum = 1;
                    _getCagesNum = 2;
                    _getSwordsNum = 4;
                    _getArmorNum = 2;
                    _getPoopsNum = 2;
                    _getCandlesNum = 1;
                    break;
                case 32:
                    _name = "控速！跳跃！";
                    // This is the only case that replaces the index-based energy, and the only one
                    // with difficulty 3.
                    _getEnergy = 100;
                    _getSceneName = "WesternWorldStage";
                    _getDifficultyLvl = 3;
                    break;
                case 33:
                    _name = "卡兹";
                    _getSceneName = "Awake";
                    _getDifficultyLvl = 2;
                    break;
            }
            // Arguments are passed by position: name, energy, speed, scale, scene, difficulty,
            // then the six counts in the order fairy, cages, swords, armor, poops, candles.
            // Reordering the constructor's parameters would silently swap these values in the
            // JSON.
            allList.stageInfos[i] = new StageInfo(_name, _getEnergy, _playerSpeed, _scale, 
            _getSceneName, _getDifficultyLvl, _getfairyNum, _getCagesNum, _getSwordsNum, _getArmorNum, _getPoopsNum, _getCandlesNum);
        }
        // Makes sure the target folder exists before the file is written. In the editor
        // Application.dataPath is the project's Assets folder, so the file lands in a Resources
        // folder that Resources.Load can read by the path Data/AllStageInfo.
        CreateText.CreateDirectory(Application.dataPath + "/Resources/Data");
        string path = Application.dataPath + "/Resources/Data/AllStageInfo.json";
        // JsonUtility produces compact JSON from the container's serializable fields. The stageNum
        // value and the array length both come from stageCount, so they match.
        string _jsonString = JsonUtility.ToJson(allList);
        // Writing is handed off to CreateText, with the full path and the serialized text.
        CreateText.WriteText(path, _jsonString);
    }
    /// <summary>
    /// Fills six parallel ten-slot skill arrays, one loop per array, and serializes them together
    /// as AllSkillInfo.json.
    /// </summary>
    private void RefreshAllSkillInfo()
    {
        // All six arrays have 10 slots. Each loop below writes to every slot, including slots that
        // have no matching case.
        AllSkillInfo allList = new AllSkillInfo
        {
            jotSkillInfo = new SkillInfo[10],
            kakSkillInfo = new SkillInfo[10],
            polSkillInfo = new SkillInfo[10],
            avdSkillInfo = new SkillInfo[10],
            dioSkillInfo = new SkillInfo[10],
            jlnSkillInfo = new SkillInfo[10]
        };
        // Unlike the stage locals, these are declared once outside all six loops, so a value set
        // in one iteration persists into later ones until a case overwrites it.
        string _name = "";
        string _detail = "";
        // Neither of these two is reassigned anywhere below, so every skill in every array is
        // saved with the same energy and icon prefix.
        int _getEnergy = 0;
        string _iconPrefix = "";
        int _willCost = 0;

        // This loop and the last one have a case for each of the ten slots, so each slot gets its
        // own detail and cost.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+2能量恢复";
                    _willCost = 2;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "100%初始能量";
                    _willCost = 2;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "移动攻击：\n流星指刺";
                    _willCost = 2;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "+5升龙拳伤害";
                    _willCost = 2;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "+1跳跃高度";
                    _willCost = 3;
                    break;
                case 7:
                    // Slots 6 through 9 in this array share one name and differ only in detail and
                    // cost. The name therefore does not tell entries apart.
                    _name = "名字6";
                    _detail = "+1移动速度";
                    _willCost = 2;
                    break;
                case 8:
                    _name = "名字6";
                    _detail = "+1欧拉欧拉伤害";
                    _willCost = 6;
                    break;
                case 9:
                    _name = "名字6";
                    _detail = "空中C：\n时停";
                    _willCost = 6;
                    break;
            }
            // The arguments are positional: name, detail, energy, icon prefix, cost.
            allList.jotSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }
        // Only slots 0 to 6 have cases here. Slots 7, 8 and 9 have no case, so they are stored
        // with slot 6's name, detail and cost of 8, carried over through the shared locals.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                // Case 0 sets all three changing values. As a result, values left over from the
                // previous array's loop never reach this array.
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+2能量恢复";
                    _willCost = 2;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "100%初始能量";
                    _willCost = 2;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "地面C：\n乔瑟夫援助";
                    _willCost = 2;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "20%概率发出更高伤害的绿宝石水花";
                    _willCost = 4;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "空中A：\n绿宝石结界*2\n5秒冷却";
                    _willCost = 6;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "空中C：\n半径20m绿宝石水花";
                    _willCost = 8;
                    break;
            }
            allList.kakSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }
        // Cases stop at slot 7. Slots 8 and 9 repeat slot 7's entry with a cost of 2.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+2能量恢复";
                    _willCost = 2;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "100%初始能量";
                    _willCost = 2;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "C：能量不足 切断";
                    _willCost = 5;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "+4秒解除盔甲持续时间";
                    _willCost = 5;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "空中A：\n残影\n5秒冷却";
                    _willCost = 5;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "空中AA：\n援助跳跃";
                    _willCost = 4;
                    break;
                case 7:
                    _name = "名字6";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
            }
            // The same SkillInfo arguments are stored into a different array. Each loop writes
            // only to its own array.
            allList.polSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }
        // Slots 1 and 2 in this array have identical detail and cost. Cases end at slot 6, so
        // slots 7 to 9 repeat slot 6's entry with a cost of 6.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+3能量恢复";
                    _willCost = 3;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "+3能量恢复";
                    _willCost = 3;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "+1攻击距离";
                    _willCost = 4;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "空中A：\n灼伤";
                    _willCost = 4;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "C：能量不足释放小火球";
                    _willCost = 4;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "C：召唤四团围绕自身的火焰";
                    _willCost = 6;
                    break;
            }
            allList.avdSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }
        // Cases end at slot 8, so slot 9 is stored as a copy of slot 8 with a cost of 4.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+2能量恢复";
                    _willCost = 2;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "100%初始能量";
                    _willCost = 2;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "+1生命恢复";
                    _willCost = 2;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "+1跳跃高度";
                    _willCost = 3;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "+1移动速度";
                    _willCost = 2;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "空中A（时停）：\n吃我压路机";
                    _willCost = 4;
                    break;
                case 7:
                    _name = "名字6";
                    _detail = "C：能量不足释放飞刀";
                    _willCost = 4;
                    break;
                case 8:
                    _name = "名字6";
                    _detail = "空中A：\n+5伤害";
                    _willCost = 4;
                    break;
            }
            allList.dioSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }
        // Every one of the ten slots has a case. No entry in this array depends on a value left
        // over from an earlier iteration.
        for (int i = 0; i < 10; i++)
        {
            switch (i)
            {
                case 0:
                    _name = "名字0";
                    _detail = "+30生命值";
                    _willCost = 2;
                    break;
                case 1:
                    _name = "名字1";
                    _detail = "+2能量恢复";
                    _willCost = 2;
                    break;
                case 2:
                    _name = "名字2";
                    _detail = "100%初始能量";
                    _willCost = 2;
                    break;
                case 3:
                    _name = "名字3";
                    _detail = "+2空中攻击伤害";
                    _willCost = 2;
                    break;
                case 4:
                    _name = "名字4";
                    _detail = "+1跳跃高度";
                    _willCost = 3;
                    break;
                case 5:
                    _name = "名字5";
                    _detail = "+1移动速度";
                    _willCost = 2;
                    break;
                case 6:
                    _name = "名字6";
                    _detail = "空中AA：\n天气预报援助";
                    _willCost = 3;
                    break;
                case 7:
                    _name = "名字6";
                    _detail = "地面C：能量不足小型结界\n5秒冷却";
                    _willCost = 5;
                    break;
                case 8:
                    _name = "名字6";
                    _detail = "空中C：\n承太郎援助";
                    _willCost = 5;
                    break;
                case 9:
                    _name = "名字6";
                    _detail = "地面C：\n丝线的结界";
                    _willCost = 3;
                    break;
            }
            // This is the last of the six fills. The container now has every slot of every array
            // set.
            allList.jlnSkillInfo[i] = new SkillInfo(_name, _detail, _getEnergy, _iconPrefix, _willCost);
        }

        // The folder is created again here because this method does not rely on the stage builder
        // having run first.
        CreateText.CreateDirectory(Application.dataPath + "/Resources/Data");
        string path = Application.dataPath + "/Resources/Data/AllSkillInfo.json";
        // All six arrays go into a single JSON document, with the same slot order they were filled
        // in.
        string _jsonString = JsonUtility.ToJson(allList);
        // The skill data goes to its own file beside AllStageInfo.json in the same Data folder.
        CreateText.WriteText(path, _jsonString);
    }
}
