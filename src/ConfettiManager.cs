using UnityEngine;

/// <summary>
/// Confetti of a won mini-game.
/// </summary>
public class ConfettiManager : Singleton<ConfettiManager>
{
    [SerializeField]
    private GameObject confetti;

    public void Fire()
    {
        confetti.SetActive(true);
    }
}
