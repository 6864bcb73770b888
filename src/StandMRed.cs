using UnityEngine;

/// <summary>
/// Stand: Magicians Red
/// </summary>
public class StandMRed : PlayerStand
{
    [SerializeField] GameObject[] damagerAttack;
    [SerializeField] SimpleObjectPooler fireCandlePooler;
    [SerializeField] SimpleObjectPooler fireCandle1Pooler;
    bool fireCandle1 = false;
    [SerializeField] GunnerVelocity gunnerSpell;
    [SerializeField] GunnerPosition gunnerSpirit;
    bool spirit = false;
    [SerializeField] GunnerVelocity gunnerSpell1;
    [SerializeField] GunnerPosition gunnerFireCandleArtistic;

    public void LongEnable()
    {
        // Swaps the short attack damager for the long one; both slots must exist.
        damagerAttack[0].SetActive(false);
        damagerAttack[1].SetActive(true);
    }

    public void FireCandle1Enable()
    {
        fireCandle1 = true;
    }

    public void SpiritEnable()
    {
        spirit = true;
    }

    void AnimJumpJump()
    { 
        GameObject go;

        // The upgraded pool replaces the plain one rather than adding to it.
        if (fireCandle1)
        {
            go = fireCandle1Pooler.GetPooledGameObject();
        }
        else
        {
            go = fireCandlePooler.GetPooledGameObject();
        }

        // The pool can return null when it is exhausted, in which case no candle is spawned.
        if (null != go)
        {
            go.transform.position = transform.position;

            if (IsFacingRight)
            {
                go.transform.rotation = Quaternion.identity;
            }
            else
            {
                go.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }

            // The candle needs this back-reference before it is enabled, since its AI calls
            // FireCandleArtistic.
            go.GetComponent<FireCandle>().standMRed = this;
            go.SetActive(true);
        }
    }

    void AnimSpellShoot()
    {
        gunnerSpell.Fire(IsFacingRight, null);
        if (spirit)
        {
            gunnerSpirit.Fire(true, null);
        }
    }

    void AnimSpellShoot1()
    {
        gunnerSpell1.Fire(IsFacingRight, null);
    }

    public void FireCandleArtistic(Vector2 p)
    {
        // The single gunner is moved to each caller's position before firing, so each shot spawns
        // where the candle stands.
        gunnerFireCandleArtistic.transform.position = p;
        gunnerFireCandleArtistic.Fire(true, null);
    }

}
