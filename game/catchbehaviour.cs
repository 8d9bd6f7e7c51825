/*
 * Keeps static name strings that default to "None" or a game name, plus a static TapBehaviour
 * entry point with an empty body.
 */
using UnityEngine;

public class catchbehaviour : MonoBehaviour {
	int pauseID = 1;
	public void Start () {
		}

	static string facebookName="None";
	public static string gameName="pyramidrun";
	static string mylanguage="None";
	static string buttonName="None";
	
	public static void TapBehaviour(string buttonName)
	{

	}
}
