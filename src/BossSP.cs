/*
 * Tracks a boss spell cooldown and shows it as a 0–100 value on a slider. Spell sets the timer to
 * zero, Update refills it by frame time until it reaches cd, and Timer0 reports true only when the
 * timer is full. TheWorld(true) freezes the refill until it is called with false.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossSP : MonoBehaviour
{
    public UISlider spSlider;

    public float cd;

    float timer;

    bool beTheWorld;

    private void Awake()
    {
        // The timer starts full, so the first spell is available at once.
        timer = cd;

        if (spSlider != null)
        {
            spSlider.UpdateMaxValue(100);
        }
    }

    private void Update()
    {
        if (beTheWorld) return;
        if (timer < cd)
        {
            timer += Time.deltaTime;
            // Clamping to exactly cd lets the equality test in Timer0 succeed.
            if (timer >= cd)
            {
                timer = cd;
            }
            UpdateSP();
        }
    }

    void UpdateSP()
    {
        // This gives the percentage of cooldown passed; for example, cd 8 and timer 2 give 25.
        float f = 100f * timer / cd;
        if (spSlider != null) {
            spSlider.UpdateValue(Mathf.RoundToInt(f));
        }
    }

    public void Spell()
    {
        timer = 0;
    }

    public bool Timer0()
    {
        return timer == cd;
    }

    public void SliderIntro()
    {
        spSlider.AnimIntro();
    }
    
    public void TheWorld(bool b)
    {
        beTheWorld = b;
    }
}
