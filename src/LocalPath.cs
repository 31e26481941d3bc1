using System.IO;
using UnityEngine;

/// <summary>
/// Folders under Application.persistentDataPath, each ending in a separator so that file names
/// can be appended.
/// </summary>
public static class LocalPath
{
    public static string DataPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Data") + Path.DirectorySeparatorChar; }
    }

    public static string GameStatePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GameState") + Path.DirectorySeparatorChar; }
    }
}
