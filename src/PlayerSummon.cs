/*
 * Runs a summoned AI that resets itself each time it is enabled and switches itself off after 10
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class PlayerSummon : AI
{
    readonly WaitForSeconds wfs = new WaitForSeconds(10);
    protected bool alreadyTriggered;

    protected virtual void OnEnable()
    {
        alreadyTriggered = false;
        StartCoroutine(Destruction());
        Rebirth();
        AlertTarget = null;
    }

    IEnumerator Destruction()
    {
        yield return wfs;
        // Deactivates rather than destroys, so the object can be enabled again and reset by
        // OnEnable.
        gameObject.SetActive(false);
    }
}
