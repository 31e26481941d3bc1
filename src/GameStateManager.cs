using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BELRENEXBase
{
    /// <summary>
    /// Writes the screen of the scene's VNUIManager to a save slot as JSON.
    /// </summary>
    public class GameStateManager
    {
        public void saveData(int slot)
        {
            string json = JsonSerializer.Serialize(Object.FindObjectOfType<VNUIManager>().ToDict());
            Directory.CreateDirectory(LocalPath.GameStatePath);
            File.WriteAllText(LocalPath.GameStatePath + BELRENEXBaseUtilities.GameStateFileName() + slot, json);
        }
    }
}
