/*
 * A component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class Finger : MonoBehaviour {
	void Start () {

	}
	
	void Update () {
	
	}
}
