/*
 * Extends UnitMP with player MP spending, where each spend also updates the slider. CostToAttack
 * spends only when enough MP is held and otherwise blinks the slider. EnoughMP checks without
 * spending.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMP : UnitMP
{
    public void SetMpRegen(int i)
    {
        mpRegen = i;
    }

    public bool CostToAttack(int cost)
    {
        if (CurrentMP < cost)
        {
            mpSlider.AnimBlink();
            return false;
        }
        else
        {
            CurrentMP -= cost;
            mpSlider.UpdateValue(CurrentMP);
            return true;
        }
    }
    public bool EnoughMP(int cost)
    {
        if (CurrentMP < cost)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Unlike CostToAttack, this spends even when MP is short: 3 MP with cost 5 clamps to 0 instead
    /// of -2.
    /// </summary>
    public void CostMP(int cost)
    {
        CurrentMP -= cost;
        CurrentMP = Mathf.Clamp(CurrentMP, 0, MaximumMP);
        mpSlider.UpdateValue(CurrentMP);
    }

    public void MpSliderBlink()
    {
        mpSlider.AnimBlink();
    }

}
