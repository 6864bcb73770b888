using UnityEngine;

/// <summary>
/// What passes between scenes and runs, kept in PlayerPrefs: the chosen stage and hero, hero 5's
/// skin, the checkpoint reached, the clear time at that checkpoint, the dialogue-box setting, the
/// stage completeness and each hero's skill unlocks (0 locked, 1 owned).
/// </summary>
public static class TempData
{
    #region Stage and hero
    public static int GetStageID()
    {
        return PlayerPrefs.GetInt("StageID", 0);
    }
    public static void SetStageID(int id)
    {
        PlayerPrefs.SetInt("StageID", id);
    }

    public static int GetCharacterID()
    {
        return PlayerPrefs.GetInt("CharacterID", 0);
    }
    public static void SetCharacterID(int id)
    {
        PlayerPrefs.SetInt("CharacterID", id);
    }

    public static int GetSkinIDTan()
    {
        return PlayerPrefs.GetInt("SkinIDTan", 0);
    }
    public static void SetSkinIDTan(int id)
    {
        PlayerPrefs.SetInt("SkinIDTan", id);
    }
    #endregion

    #region Checkpoint
    /// <summary>
    /// Starts the chosen stage afresh: no checkpoint reached (-1), clear time 0, and the stage's
    /// first tilemap with the player at its origin. A timed stage starts on Tilemaps[stage id]; a
    /// mini-game stage (GameType 3 or 4) on its mini-game map, 100 or 101, in the order LevelManager
    /// picks the mini-game players.
    /// </summary>
    public static void LoadLevel()
    {
        int stageID = GetStageID();
        int gameType = ReadAllText.AllStageInfo().stageInfos[stageID].GameType;
        int tilemapID = stageID;
        if (gameType == 3 || gameType == 4)
        {
            tilemapID = 100 + gameType - 3;
        }
        CheckPoint(-1, tilemapID, 0f, 0f);
        SetTempClearTime(0f);
    }

    /// <summary>
    /// Stores the checkpoint reached: its id, the tilemap it belongs to and its position relative
    /// to that tilemap, which LevelManager places at the origin on a restart.
    /// </summary>
    public static void CheckPoint(int checkPointID, int tilemapID, float x, float y)
    {
        PlayerPrefs.SetInt("CheckPointID", checkPointID);
        PlayerPrefs.SetInt("TilemapID", tilemapID);
        PlayerPrefs.SetFloat("CheckPointX", x);
        PlayerPrefs.SetFloat("CheckPointY", y);
    }
    public static int GetCheckPointID()
    {
        return PlayerPrefs.GetInt("CheckPointID", -1);
    }
    public static int GetTilemapID()
    {
        return PlayerPrefs.GetInt("TilemapID", 0);
    }
    public static Vector2 GetCheckPointV2()
    {
        return new Vector2(PlayerPrefs.GetFloat("CheckPointX", 0f), PlayerPrefs.GetFloat("CheckPointY", 0f));
    }

    /// <summary>
    /// The stopwatch time at the last checkpoint, which the timer resumes from.
    /// </summary>
    public static float GetTempClearTime()
    {
        return PlayerPrefs.GetFloat("TempClearTime", 0f);
    }
    public static void SetTempClearTime(float time)
    {
        PlayerPrefs.SetFloat("TempClearTime", time);
    }
    #endregion

    #region Settings
    /// <summary>
    /// 1 shows dialogue boxes, 0 hides them.
    /// </summary>
    public static int GetDialogueBox()
    {
        return PlayerPrefs.GetInt("DialogueBox", 1);
    }
    public static void SetDialogueBox(int on)
    {
        PlayerPrefs.SetInt("DialogueBox", on);
    }

    /// <summary>
    /// The number of cleared stages, which the skill menu spends as skill points.
    /// </summary>
    public static int GetStageCompleteness()
    {
        return PlayerPrefs.GetInt("StageCompleteness", 0);
    }
    public static void SetStageCompleteness(int count)
    {
        PlayerPrefs.SetInt("StageCompleteness", count);
    }
    #endregion

    #region Skills
    // Jotaro, hero 0.
    public static int GetJotSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("JotSkill" + index, 0);
    }
    public static void SetJotSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("JotSkill" + index, value);
    }

    // Kakyoin, hero 1.
    public static int GetKakSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("KakSkill" + index, 0);
    }
    public static void SetKakSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("KakSkill" + index, value);
    }

    // Polnareff, hero 2.
    public static int GetPolSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("PolSkill" + index, 0);
    }
    public static void SetPolSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("PolSkill" + index, value);
    }

    // Avdol, hero 3.
    public static int GetAvdSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("AvdSkill" + index, 0);
    }
    public static void SetAvdSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("AvdSkill" + index, value);
    }

    // Dio, hero 4.
    public static int GetDioSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("DioSkill" + index, 0);
    }
    public static void SetDioSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("DioSkill" + index, value);
    }

    // Jolyne, hero 6.
    public static int GetJlnSkillUnlocked(int index)
    {
        return PlayerPrefs.GetInt("JlnSkill" + index, 0);
    }
    public static void SetJlnSkillUnlocked(int index, int value = 1)
    {
        PlayerPrefs.SetInt("JlnSkill" + index, value);
    }
    #endregion
}
