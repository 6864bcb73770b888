/*
 * Serializable save record of unlock flags, one per achievement index; nonzero means unlocked.
 */
using UnityEngine;

[System.Serializable]
public class Achievements
{


    public int[] Unlocks;
}
