/*
 * Static holder for the current session id and a flag marking that session invalid.
 */
using UnityEngine;
using BELRENEXBase;

public static class PlayerStatus
{
    public static string SessionId { get; set; }

    public static bool SessionInvalid { get; set; }
}
