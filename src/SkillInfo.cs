using UnityEngine;

/// <summary>
/// One entry of a hero's upgrade table: name, description shown in the skill menu, energy, icon
/// prefix and the skill-point cost.
/// </summary>
[System.Serializable]
public class SkillInfo
{
    public string Name;
    public string Description;
    public int Energy;
    public string Icon;
    public int Cost;

    public SkillInfo(string name, string description, int energy, string icon, int cost)
    {
        Name = name;
        Description = description;
        Energy = energy;
        Icon = icon;
        Cost = cost;
    }
}
