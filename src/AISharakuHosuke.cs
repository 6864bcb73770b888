/*
 * When DecAction is set, it only resets actionSelect to zero and starts no action.
 */
using UnityEngine;
public class AISharakuHosuke : AI
{
    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        actionSelect = 0;
    }
}
