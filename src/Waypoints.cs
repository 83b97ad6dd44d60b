using UnityEngine;

/// <summary>
/// Tells the waypoint logic whether the player is in range; GameStart clears it during the intro
/// camera and sets it once the player has control.
/// </summary>
public class Waypoints : MonoBehaviour
{
    public static bool inPlayerInRange;
}
