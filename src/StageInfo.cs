using UnityEngine;

/// <summary>
/// One stage of the stage table that GameDataInit writes. The constructor takes its values by
/// position: name, energy reward, player speed, scale, BGM key, game type and the six radar grades.
/// </summary>
[System.Serializable]
public class StageInfo
{
    public string Name;
    public int Energy;
    public float PlayerSpeed;
    public float Scale;
    /// <summary>
    /// The key SoundManager.PlayBGM plays for this stage ("none" included).
    /// </summary>
    public string StageBGM;
    /// <summary>
    /// What LevelManager, LoadingUI and StageInfoUI switch on; 3 is a score-type mini-game.
    /// </summary>
    public int GameType;
    // Radar grades: 1 to 5 show as A to E, 0 as "?".
    public int DestructivePower;
    public int Speed;
    public int Range;
    public int Persistence;
    public int Precision;
    public int DevelopmentalPotential;

    public StageInfo(string name, int energy, float playerSpeed, float scale, string stageBGM, int gameType,
        int destructivePower, int speed, int range, int persistence, int precision, int developmentalPotential)
    {
        Name = name;
        Energy = energy;
        PlayerSpeed = playerSpeed;
        Scale = scale;
        StageBGM = stageBGM;
        GameType = gameType;
        DestructivePower = destructivePower;
        Speed = speed;
        Range = range;
        Persistence = persistence;
        Precision = precision;
        DevelopmentalPotential = developmentalPotential;
    }
}
