using UnityEngine;
using BELRENEXBase;

/// <summary>
/// The VN player, kept across scene loads. When isLoadGame is set, it restores GameLoader's
/// loaded save into the new scene's VNUIManager once that one has started, then clears the flag.
/// </summary>
public class VNPlayer : MonoBehaviour
{
    public bool isLoadGame;

    void Awake()
    {
        // Every load of the VN scene brings a player; the first one stays.
        if (FindObjectOfType<VNPlayer>() != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (!isLoadGame)
        {
            return;
        }
        VNUIManager manager = FindObjectOfType<VNUIManager>();
        // m_CharDictionary is made in VNUIManager.Start.
        if (manager != null && manager.m_CharDictionary != null)
        {
            isLoadGame = false;
            manager.FromDict(GameLoader.Instance.LoadedGame);
        }
    }
}
