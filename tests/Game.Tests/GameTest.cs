using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with a save folder of its own, its saves written with
/// their defaults as the title screen does, and each scene the game loads built as the start
/// program builds it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Application.persistentDataPath = saves;
        ReadAllText.PlayerSettings();
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
    }

    /// <summary>The kept-on-load managers and the level, woken, with the hero spawned.</summary>
    protected static GameObject Level(int stage = 0, int hero = 0)
    {
        TempData.SetStageID(stage);
        TempData.SetCharacterID(hero);
        TempData.LoadLevel();
        Scenes.Persistent();
        Scenes.Level();
        Engine.Run(1.2f);
        return Singleton<LevelManager>.Instance.player;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(saves, true);
    }
}
