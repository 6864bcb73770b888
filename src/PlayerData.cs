/*
 * Serializable save record of the maximum HP and MP increases and the Iggy flag, all set through
 * the constructor.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int MaxHpUp;
    public int MaxMpUp;
    public bool Iggy;

    public PlayerData(int maxHpUp, int maxMpUp, bool iggy)
    {
        MaxHpUp = maxHpUp;
        MaxMpUp = maxMpUp;
        Iggy = iggy;
    }
}
