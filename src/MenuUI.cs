using UnityEngine;

/// <summary>
/// In-level menu.
/// </summary>
public class MenuUI : MonoBehaviour
{
    /// <summary>
    /// Starts the current stage again with the character picked in the level's character screen.
    /// The menu may have paused the game, so time runs again before the Level scene reloads.
    /// </summary>
    public void Restart2()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySystemSE(0);
        TempData.LoadLevel();
        Time.timeScale = 1;
        LoadScene.Level();
    }
}
