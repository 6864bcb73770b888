using UnityEngine;
using System.Collections;

public class AvdolSpirits : AI
{
    [Header("AvdolSpirits")]
    [SerializeField] float TimeBeforeDestruction = 10;
    [SerializeField] GameObject[] spirit;

    WaitForSeconds _timeBeforeDestructionWFS;

    void OnEnable()
    {
        // The wait is rebuilt on each enable so a changed TimeBeforeDestruction takes effect on
        // reuse.
        _timeBeforeDestructionWFS = new WaitForSeconds(TimeBeforeDestruction);
        StartCoroutine(Destruction());

        for (int i = 0; i < spirit.Length; i++)
        {
            spirit[i].SetActive(true);
        }
    }

    IEnumerator Destruction()
    {
        yield return _timeBeforeDestructionWFS;
        gameObject.SetActive(false);
    }

    public override void UpdateAction()
    {
        // Follows AlertTarget each frame, so AlertTarget must be set before this runs.
        transform.position = AlertTarget.transform.position;
    }
}
