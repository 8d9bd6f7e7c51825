/*
 * Exposes two inspector-assigned transforms, one for each side, through getter methods.
 */
using UnityEngine;

public class turnBox : MonoBehaviour {
	public Transform leftPositionTransform;
	public Transform rightPositionTransform;
	public Transform GetLeftPosition(){
		return leftPositionTransform;
	}
	public Transform GetRightPosition(){
		return rightPositionTransform;
	}
}
