/*
 * Keeps the player's spell meter, which gains spRegen points every 0.2 seconds, stays clamped to
 * 0–MaximumSP and is mirrored on a slider. CButtonDown spends the whole meter when it holds at
 * least 100; otherwise it blinks the slider and returns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSP : MonoBehaviour
{
    [Header("Spell")]
    public int MaximumSP;     //最大SP
    public int CurrentSP;     //当前SP
    public int spRegen = 1;

    public UISlider spSlider;

    private float timer;

    private void Awake()
    {
        // The meter starts full.
        CurrentSP = MaximumSP;

        if (spSlider != null)
        {
            spSlider.UpdateMaxValue(MaximumSP);
            spSlider.UpdateValue(CurrentSP);
        }
    }

    private void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            // The timer starts at 0, so the first tick lands on the first frame. With spRegen 1
            // the meter gains about 5 SP per second.
            timer = 0.2f;
            UpdateSP(spRegen);
        }
    }

    void UpdateSP(int p)
    {
        CurrentSP += p;
        // Clamping keeps negative spRegen from going below 0 and stops regeneration past
        // MaximumSP.
        CurrentSP = Mathf.Clamp(CurrentSP, 0, MaximumSP);

        if (spSlider != null)
        {
            spSlider.UpdateValue(CurrentSP);
        }
    }

    public bool CButtonDown()
    {
        if (CurrentSP >= 100)
        {
            // Casting empties the meter entirely, not just by 100; for example, 150 drops to 0.
            CurrentSP = 0;
            spSlider.UpdateValue(CurrentSP);
            return true;
        }
        else
        {
            //fail
            spSlider.AnimBlink();
            return false;
        }
    }
}
