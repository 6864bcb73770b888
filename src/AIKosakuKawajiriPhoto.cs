/*
 * Moves a boss in a loop along one of three fixed four-point routes laid out around its starting
 * position, and changes route as its health falls. Start builds the routes from initPosition.
 * UpdateAction walks the route that currentState picks, one corner at a time, with moveStep as the
 * index. GetDamage raises currentState at the health thresholds and plays a sound and a dialogue
 * at each change. On death the boss turns toward a point above and to the right of where it died
 * and runs away.
 */
using UnityEngine;

public class AIKosakuKawajiriPhoto : AI
{
    [Header("AIKosakuKawajiriPhoto")]
    [SerializeField]
    private AudioClip[] bossSE;

    // p1->p2(guard:0.7)->p3(guard:0.5)

    private Vector2[] photoV2A = new Vector2[4];
    private Vector2[] photoV2B = new Vector2[4];
    private Vector2[] photoV2C = new Vector2[4];

    private void Start()
    {
        // Offsets are relative to initPosition: with initPosition at (0,0), route A is (-2,0),
        // (14,1), (31,-1), (12,-4).
        photoV2A[0] = new Vector2(initPosition.x - 2, initPosition.y);
        photoV2A[1] = new Vector2(initPosition.x + 14, initPosition.y + 1);
        photoV2A[2] = new Vector2(initPosition.x + 31, initPosition.y - 1);
        photoV2A[3] = new Vector2(initPosition.x + 12, initPosition.y - 4);

        photoV2B[0] = new Vector2(initPosition.x - 2, initPosition.y + 2);
        photoV2B[1] = new Vector2(initPosition.x + 15, initPosition.y - 2);
        photoV2B[2] = new Vector2(initPosition.x + 31, initPosition.y);
        photoV2B[3] = new Vector2(initPosition.x + 15, initPosition.y - 2);

        photoV2C[0] = new Vector2(initPosition.x + 13, initPosition.y + 3);
        photoV2C[1] = new Vector2(initPosition.x - 2, initPosition.y + 1);
        photoV2C[2] = new Vector2(initPosition.x + 20, initPosition.y - 2);
        photoV2C[3] = new Vector2(initPosition.x + 31, initPosition.y);
    }

    /// <summary>
    /// Index of the corner being walked toward. It starts at 1, so the first leg heads for the
    /// second corner. All three routes share it, so a route change keeps the same index.
    /// </summary>
    [SerializeField]
    private int moveStep = 1;

    public override void AutoDecision()
    {
        if (!DecAction)
        {
            return;
        }
        SetTriggerMove();
    }

    public override void UpdateAction()
    {
        if (currentState == 0)
        {
            if (StraightTowardsV2(photoV2A[moveStep], 1f, 1f))
            {
                // The step advances only once StraightTowardsV2 reports arrival, and 4 wraps to 0,
                // giving the cycle 1, 2, 3, 0, 1.
                moveStep++;
                if (moveStep == 4)
                {
                    moveStep = 0;
                }
            }
        }
        else if (currentState == 1)
        {
            if (StraightTowardsV2(photoV2B[moveStep], 1f, 1f))
            {
                moveStep++;
                if (moveStep == 4)
                {
                    moveStep = 0;
                }
            }
        }
        else if (currentState == 2)
        {
            if (StraightTowardsV2(photoV2C[moveStep], 1f, 1f))
            {
                moveStep++;
                if (moveStep == 4)
                {
                    moveStep = 0;
                }
            }
        }
    }

    public override void GetDamage(Vector2 attackerV2, int attack, bool UnInvulnerable, bool hideNum)
    {
        GetDamageBase(attack, UnInvulnerable, hideNum);
        // The checks run after the damage is applied, and only one branch runs per hit. A hit that
        // takes health from above 70% to below 50% therefore moves only to state 1, and the next
        // hit moves on to state 2.
        if (currentState == 0 && HpLessThan(0.7f))
        {
            PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossSE[0]);
            Singleton<DialogueBox>.Instance.StartDialogue(203);
            currentState = 1;
            SetFloatState(1);
        }
        else if (currentState == 1 && HpLessThan(0.5f))
        {
            PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossSE[1]);
            Singleton<DialogueBox>.Instance.StartDialogue(204);
            currentState = 2;
            SetFloatState(2);
        }
    }

    public override void Deathrattle()
    {
        PersistentSingleton<SoundManager>.Instance.PlayBossSE(bossSE[2]);
        Singleton<DialogueBox>.Instance.StartDialogue(205);
        deathP = new Vector2(transform.position.x + 2, transform.position.y + 7);
        LookAtVector2(deathP);
        StartCoroutine(RunAway());
    }
}
