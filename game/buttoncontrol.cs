using UnityEngine;

/// <summary>
/// Holds the scene's player and settings that other scripts read through buttoncontrolScript.
/// </summary>
public class buttoncontrol : MonoBehaviour {
	
	public static buttoncontrol buttoncontrolScript;
	
	public GameObject myplayer;
	public bool showBridge;
	public int teachId;
	
	void Awake() {
		buttoncontrolScript = this;
	}
	
	public int GetTeachId(){
		return teachId;
	}
}
