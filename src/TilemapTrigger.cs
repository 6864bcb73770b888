using UnityEngine;

/// <summary>
/// Trigger of a tilemap section. DoSomething runs once: for PlayerEnter when the player enters the
/// trigger collider, for UnitsDeath when the last of the watched units dies.
/// </summary>
public class TilemapTrigger : MonoBehaviour
{
    public enum TriggerType
    {
        PlayerEnter,
        UnitsDeath
    }

    [Header("TilemapTrigger")]
    [SerializeField] private TriggerType triggerType;
    [SerializeField] private Unit[] units;

    private int unitsAlive;
    private bool alreadyTriggered;

    /// <summary>
    /// Registers with every watched unit, whose Death then calls UnitDeath.
    /// </summary>
    private void Start()
    {
        if (triggerType != TriggerType.UnitsDeath) { return; }

        unitsAlive = units.Length;
        foreach (Unit unit in units)
        {
            unit.SetUnitsDeath(this);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (triggerType != TriggerType.PlayerEnter) { return; }
        if (collision.gameObject.tag != "Player") { return; }
        if (alreadyTriggered) { return; }
        alreadyTriggered = true;

        DoSomething();
    }

    public void UnitDeath()
    {
        unitsAlive--;
        if (unitsAlive == 0)
        {
            DoSomething();
        }
    }

    public virtual void DoSomething()
    {
    }
}
