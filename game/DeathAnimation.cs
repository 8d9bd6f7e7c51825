/*
 * Makes each listed Animation play its clip once at double speed, replaying it on all of them
 * whenever this object is enabled.
 */
using UnityEngine;

public class DeathAnimation : MonoBehaviour {
	
	public Animation[] anis;
	private string animationName = "Take 001";
	// Use this for initialization
	void Start () {
		foreach(Animation ani in anis){
			ani[animationName].speed = 2.0f;
			ani[animationName].wrapMode = WrapMode.Once;
		}
	}
	
	void OnEnable(){
		foreach(Animation ani in anis){
			ani.Play(animationName);
		}
	}

}
