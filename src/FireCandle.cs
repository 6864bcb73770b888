using UnityEngine;

/// <summary>
/// Summon FireCandle
/// </summary>
public class FireCandle : PlayerSummon
{
    [Header("FireCandle")]
    [SerializeField] LayerMask TargetLayerMask;
    [SerializeField] RaycastList RaycastList;

    public StandMRed standMRed;

    void Start()
    {
        // Each candle fires its stand effect at most once per two seconds while it is alive.
        WaitForSecondsSpell0CD = new WaitForSeconds(2);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        //isFacingRight
        if(0 == transform.rotation.y)
        {
            isFacingRight = true;
        }
        else
        {
            isFacingRight = false;
        }

        // Reset on every enable so a pooled candle fires its first effect at once.
        spell0CD = true;
    }

    public override void AutoDecision()
    {
        // While no target is found the candle keeps scanning; once one is held it switches to
        // attacking.
        if (!AlertTarget)
        {
            ActionMoveTowardsTargetOffsetNL(Target.none, Action.move, Target.self, 1, Target.self, 0, 0, Action.move);
            AlertTarget = Raycast.RaycastCircle(transform, true, TargetLayerMask, RaycastList.RaycastOriginOffset, RaycastList.InitAngle, RaycastList.RaycastAccurate, RaycastList.Distance, Color.yellow);
        }
        else
        {
            ActionMoveTowardsTargetOffsetNL(Target.none, Action.attack, Target.self, 1, Target.self, 0, 1, Action.move);
        }

        if (spell0CD)
        {
            StartCoroutine(Spell0CD());
            standMRed.FireCandleArtistic(transform.position);
        }
    }

    public override void UpdateAction()
    {
        if (currentAction == Action.move)
        {
            if (0 == actionStep)
            {
                if (StraightTowardsV2(actionPoint, 1, 0))
                {
                    ActionToIdle();
                }
            }
            else if (1 == actionStep)
            {
                // If the target is lost, the candle goes idle but still steps toward the last
                // point it stored.
                if(null == AlertTarget)
                {
                    ActionToIdle();
                }
                else
                {
                    actionPoint = AlertTarget.transform.position;
                }

                if (StraightTowardsV2(actionPoint, 2, 0))
                {
                    ActionToIdle();
                }
                
            }
        }
    }

    public void SetFacingRight(bool b)
    {
        isFacingRight = b;
    }
}
