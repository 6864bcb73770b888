using UnityEngine;

/// <summary>
/// Writes the saves under Application.persistentDataPath. Each change reads the current file,
/// changes it and writes it back.
/// </summary>
public static class SaveData
{
    public static void SaveCurrentOptions(float bgmVolume, float sfxVolume, bool floatImg, bool freeJump,
        bool levelTimerOn, int controlSlider0, int controlSlider1)
    {
        Options options = new Options
        {
            BgmVolume = bgmVolume,
            SfxVolume = sfxVolume,
            FloatImg = floatImg,
            FreeJump = freeJump,
            LevelTimerOn = levelTimerOn,
            ControlSlider0 = controlSlider0,
            ControlSlider1 = controlSlider1
        };
        CreateText.WriteText(ReadAllText.SavePath("Options"), JsonUtility.ToJson(options));
    }

    /// <summary>
    /// Stores result as the stage's result. The caller has already kept the better of the old and
    /// the new one.
    /// </summary>
    public static void StageCleard(int stageID, StageResult result)
    {
        StageResults stageResults = ReadAllText.StageResults();
        stageResults.stageResults[stageID] = result;
        CreateText.WriteText(ReadAllText.SavePath("StageResults"), JsonUtility.ToJson(stageResults));
    }

    public static void SaveAchievement(Achievements achievements)
    {
        CreateText.WriteText(ReadAllText.SavePath("Achievements"), JsonUtility.ToJson(achievements));
    }

    /// <summary>
    /// Marks the item collected, so Items removes it the next time the stage loads.
    /// </summary>
    public static void GetItem(int id)
    {
        CollectItems collectItems = ReadAllText.CollectItems();
        collectItems.Collected[id] = true;
        CreateText.WriteText(ReadAllText.SavePath("CollectItems"), JsonUtility.ToJson(collectItems));
    }

    /// <summary>
    /// 0 adds one max-HP upgrade, 1 one max-MP upgrade, 2 gains Iggy.
    /// </summary>
    public static void PowerUp(int type)
    {
        PlayerData playerData = ReadAllText.PlayerData();
        switch (type)
        {
            case 0:
                playerData.MaxHpUp += 1;
                break;
            case 1:
                playerData.MaxMpUp += 1;
                break;
            case 2:
                playerData.Iggy = true;
                break;
        }
        CreateText.WriteText(ReadAllText.SavePath("PlayerData"), JsonUtility.ToJson(playerData));
    }
}
