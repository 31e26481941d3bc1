/*
 * Finds the scene's VNPlayer, or null, and returns the one shared GameStateManager.
 */
using UnityEngine;
using BELRENEXBase;

public static class GameUtility
{
    public static VNPlayer GetGamePlayer()
    {
        return Object.FindObjectOfType<VNPlayer>();
    }

    public static GameStateManager GetGameStateManager()
    {
        return Service.Get<GameStateManager>();
    }
}
