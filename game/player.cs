using UnityEngine;

/// <summary>
/// While magnet is set, coins the player passes fly to the player.
/// </summary>
public class player : MonoBehaviour {
	
	public static bool magnet;
}
