using UnityEngine;

/// <summary>
/// Moves the object one unit per second along world forward, whatever way it faces.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//スクリプトをアタッチしたオブジェクトを真正面に進めます
		transform.position += Vector3.forward * Time.deltaTime;
	}
}
