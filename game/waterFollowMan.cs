using UnityEngine;

/// <summary>
/// Keeps this object's height fixed while matching the player's x and z.
/// </summary>
public class waterFollowMan : MonoBehaviour {
	GameObject myPlayer;
	Transform tr;
	// Use this for initialization
	void Start () {
		// Needs an object tagged Player to exist at Start; without one Update throws every frame.
		myPlayer = GameObject.FindGameObjectWithTag ("Player");
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		tr.position = new Vector3 (myPlayer.transform.position.x, tr.position.y, myPlayer.transform.position.z);
	}
}
