using System.IO;
using System.Text.Json;

namespace BELRENEXBase
{
    /// <summary>
    /// Reads a save slot back for VNUIManager.FromDict.
    /// </summary>
    public class GameLoader
    {
        public static readonly GameLoader Instance = new GameLoader();

        /// <summary>
        /// The save that LoadGame read last.
        /// </summary>
        public DictionaryExtended LoadedGame;

        public void LoadGame(int slot)
        {
            string json = File.ReadAllText(LocalPath.GameStatePath + BELRENEXBaseUtilities.GameStateFileName() + slot);
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                LoadedGame = (DictionaryExtended)Decode(document.RootElement);
            }
        }

        // Objects come back as DictionaryExtended (a Dictionary<string, object>), numbers as
        // double, null as null.
        static object Decode(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    DictionaryExtended into = new DictionaryExtended();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        into.Add(property.Name, Decode(property.Value));
                    }
                    return into;
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.String:
                    return element.GetString();
                default:
                    return null;
            }
        }
    }
}
