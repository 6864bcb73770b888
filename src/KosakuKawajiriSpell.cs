using UnityEngine;

/// <summary>
/// Empty component with no behaviour of its own.
/// </summary>
public class KosakuKawajiriSpell : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
