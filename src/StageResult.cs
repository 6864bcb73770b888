using UnityEngine;

/// <summary>
/// A stage's best result: seconds for timed stages, points for score stages (GameType 3).
/// 3600 means not cleared.
/// </summary>
[System.Serializable]
public class StageResult
{
    public float ClearTime;
    /// <summary>
    /// Kept with the result as given; every caller passes false and nothing reads it.
    /// </summary>
    public bool Flag;

    public StageResult(float clearTime, bool flag)
    {
        ClearTime = clearTime;
        Flag = flag;
    }
}
