/*
 * Serializable records of exploration values: each StageExplore wraps an int array, and
 * StageExplores holds an array of them.
 */
using UnityEngine;

[System.Serializable]
public class StageExplore
{
    public int[] CompleteExploration;

    public StageExplore(int[] completeExploration)
    {
        CompleteExploration = completeExploration;
    }
}

[System.Serializable]
public class StageExplores
{
    public StageExplore[] stageExplores;
}
