using UnityEngine;

/// <summary>
/// Moves the object one unit per second along its own forward, whatever way it faces.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//スクリプトをアタッチしたオブジェクトを真正面に進めます
		transform.position += transform.forward * Time.deltaTime;
	}
}
