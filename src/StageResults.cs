using UnityEngine;

/// <summary>
/// Saved results, one per stage id.
/// </summary>
[System.Serializable]
public class StageResults
{
    public StageResult[] stageResults;
}
