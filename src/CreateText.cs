using System.IO;
using UnityEngine;

/// <summary>
/// Writes text files for the game data and the saves.
/// </summary>
public static class CreateText
{
    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Replaces the whole file with text.
    /// </summary>
    public static void WriteText(string path, string text)
    {
        File.WriteAllText(path, text);
    }
}
