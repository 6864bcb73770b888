using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts loading a scene in the background; the caller decides when it activates.
/// </summary>
public static class LoadScene
{
    public static AsyncOperation StageSelect()
    {
        return SceneManager.LoadSceneAsync("StageSelect");
    }

    public static AsyncOperation Level()
    {
        return SceneManager.LoadSceneAsync("Level");
    }
}
