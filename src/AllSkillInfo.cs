using UnityEngine;

/// <summary>
/// The six heroes' upgrade tables, stored as Resources/Data/AllSkillInfo.json.
/// </summary>
[System.Serializable]
public class AllSkillInfo
{
    public SkillInfo[] jotSkillInfo;
    public SkillInfo[] kakSkillInfo;
    public SkillInfo[] polSkillInfo;
    public SkillInfo[] avdSkillInfo;
    public SkillInfo[] dioSkillInfo;
    public SkillInfo[] jlnSkillInfo;
}
