/// <summary>
/// A pickable item whose Pick override is empty, so picking it up runs no code of its own.
/// </summary>
public class WamuuWeapon : PickableItem
{
    protected override void Pick()
    {
        
    }
}
