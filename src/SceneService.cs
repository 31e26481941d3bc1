using UnityEngine.SceneManagement;

public class SceneService
{
    public const string VNScene = "VNScene";

    /// <summary>
    /// Loads the VN scene anew. Coming from a save, the player restores the saved screen into it
    /// (VNPlayer.isLoadGame).
    /// </summary>
    public void VNSceneScreen(bool fromSave)
    {
        SceneManager.LoadScene(VNScene);
    }
}
