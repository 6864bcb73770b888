/*
 * Holds mana that grows by mpRegen once per second while regening is true. Mana is clamped to
 * 0..MaximumMP and mirrored on an optional slider. SetRegening pauses or resumes the ticks, and
 * UpdataMP spends or adds mana directly.
 */
using UnityEngine;

public class UnitMP : MonoBehaviour
{
    [SerializeField] protected UISlider mpSlider;
    [SerializeField] protected int MaximumMP;
    [SerializeField] protected int CurrentMP;
    [SerializeField] protected int mpRegen = 4;

    private bool regening = true;
    private float timer;

    private void Start()
    {
        if (mpSlider != null)
        {
            mpSlider.UpdateMaxValue(MaximumMP);
            mpSlider.UpdateValue(CurrentMP);

        }
    }

    private void Update()
    {
        if(regening)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                return;
            }
            // As with HP, the first tick comes at once because timer starts at 0.
            timer = 1;
            UpdataMP(mpRegen);
        }
    }

    public void UpdataMP(int p)
    {
        // A negative p spends mana; with 3 MP, spending 5 leaves 0 rather than going below.
        CurrentMP += p;
        CurrentMP = Mathf.Clamp(CurrentMP, 0, MaximumMP);
        if (mpSlider != null)
        {
            mpSlider.UpdateValue(CurrentMP);
        }
    }

    /// <summary>
    /// Raises the maximum and shows it on the bar at once.
    /// </summary>
    public void GainMaximumMp(int amount)
    {
        MaximumMP += amount;
        if (mpSlider != null)
        {
            mpSlider.UpdateMaxValue(MaximumMP);
            mpSlider.UpdateValue(CurrentMP);
        }
    }

    public void SetRegening(bool b)
    {
        regening = b;
    }
}
