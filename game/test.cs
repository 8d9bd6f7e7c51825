using UnityEngine;

/// <summary>
/// Logs every frame whether this object's renderer is seen by any camera.
/// </summary>
public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (this.renderer.isVisible);
	}
}
