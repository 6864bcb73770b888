using UnityEngine;

/// <summary>
/// Points of a mini-game stage. Its saved result is the points, in the place of a clear time.
/// </summary>
public class GamePoints : Singleton<GamePoints>
{
    int points;

    /// <summary>
    /// A saved 3600 means the stage was never cleared, so the current points become the best;
    /// otherwise the higher of the saved and current points.
    /// </summary>
    public float GetBeatPoints(int stageID)
    {
        float beatPoints = ReadAllText.StageResults().stageResults[stageID].ClearTime;
        if (beatPoints == 3600 || points > beatPoints)
        {
            beatPoints = points;
        }
        return beatPoints;
    }
}
