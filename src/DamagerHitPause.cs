/*
 * Asks the TimeScale singleton for a hit pause, by default with duration 0.2 and scale 0.5.
 */
using UnityEngine;

public class DamagerHitPause : MonoBehaviour {
    [SerializeField]
    private float timeDur = 0.2f;
    [SerializeField]
    private float timeScale = 0.5f;

    public void Fire()
    {
        Singleton<TimeScale>.Instance.HitPause(timeDur, timeScale);
    }

}
