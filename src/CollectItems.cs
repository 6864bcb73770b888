/*
 * Serializable save record holding one collected flag per item id, which Items indexes by id or by
 * slot 9.
 */
using UnityEngine;

[System.Serializable]
public class CollectItems
{
    public bool[] Collected;

    public CollectItems(bool[] collected)
    {
        Collected = collected;
    }
}
