/*
 * Two seconds after anything enters this trigger, deactivates the assigned start object and all
 * its children.
 */
using UnityEngine;
using System.Collections;

public class HideStart : MonoBehaviour {
	
	public GameObject start;

	void OnTriggerEnter(Collider other) {
		StartCoroutine(Hide());
	}
	
	IEnumerator Hide(){
		yield return new WaitForSeconds(2);
		start.SetActiveRecursively(false);
	}
	
}
