using System.IO;
using UnityEngine;

/// <summary>
/// Reads the game data from Application.dataPath + "/Resources/Data" and the saves from
/// Application.persistentDataPath. Every getter reads its file anew, so it sees the latest save.
/// </summary>
public static class ReadAllText
{
    /// <summary>
    /// Where the save called name is kept, e.g. "Options" gives persistentDataPath/Options.json.
    /// </summary>
    public static string SavePath(string name)
    {
        return Application.persistentDataPath + "/" + name + ".json";
    }

    /// <summary>
    /// Writes every save that is missing with its defaults; existing saves are left as they are.
    /// </summary>
    public static void PlayerSettings()
    {
        CreateText.CreateDirectory(Application.persistentDataPath);

        if (!File.Exists(SavePath("Options")))
        {
            SaveData.SaveCurrentOptions(0.7f, 0.7f, true, false, true, 0, 0);
        }
        if (!File.Exists(SavePath("StageResults")))
        {
            // 3600 marks a stage not yet cleared.
            int stageNum = AllStageInfo().stageNum;
            StageResults stageResults = new StageResults { stageResults = new StageResult[stageNum] };
            for (int i = 0; i < stageNum; i++)
            {
                stageResults.stageResults[i] = new StageResult(3600f, false);
            }
            CreateText.WriteText(SavePath("StageResults"), JsonUtility.ToJson(stageResults));
        }
        if (!File.Exists(SavePath("Achievements")))
        {
            // One slot for each id AchievementManager unlocks (0 to 3), all locked.
            SaveData.SaveAchievement(new Achievements { Unlocks = new int[4] });
        }
        if (!File.Exists(SavePath("CollectItems")))
        {
            // One slot for each item id (0 to 9; the Iggy pickup always uses 9).
            CreateText.WriteText(SavePath("CollectItems"), JsonUtility.ToJson(new CollectItems(new bool[10])));
        }
        if (!File.Exists(SavePath("PlayerData")))
        {
            CreateText.WriteText(SavePath("PlayerData"), JsonUtility.ToJson(new PlayerData(0, 0, false)));
        }
    }

    public static AllStageInfo AllStageInfo()
    {
        return JsonUtility.FromJson<AllStageInfo>(File.ReadAllText(Application.dataPath + "/Resources/Data/AllStageInfo.json"));
    }

    public static AllSkillInfo AllSkillInfo()
    {
        return JsonUtility.FromJson<AllSkillInfo>(File.ReadAllText(Application.dataPath + "/Resources/Data/AllSkillInfo.json"));
    }

    public static Options Options()
    {
        return JsonUtility.FromJson<Options>(File.ReadAllText(SavePath("Options")));
    }

    public static StageResults StageResults()
    {
        return JsonUtility.FromJson<StageResults>(File.ReadAllText(SavePath("StageResults")));
    }

    public static Achievements Achievements()
    {
        return JsonUtility.FromJson<Achievements>(File.ReadAllText(SavePath("Achievements")));
    }

    public static CollectItems CollectItems()
    {
        return JsonUtility.FromJson<CollectItems>(File.ReadAllText(SavePath("CollectItems")));
    }

    /// <summary>
    /// Read by SaveData.PowerUp, which adds to the stored values.
    /// </summary>
    public static PlayerData PlayerData()
    {
        return JsonUtility.FromJson<PlayerData>(File.ReadAllText(SavePath("PlayerData")));
    }
}
