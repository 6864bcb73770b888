using UnityEngine;

/// <summary>
/// The stage table, stored as Resources/Data/AllStageInfo.json. stageNum equals the array length.
/// </summary>
[System.Serializable]
public class AllStageInfo
{
    public int stageNum;
    public StageInfo[] stageInfos;
}
