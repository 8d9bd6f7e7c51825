/*
 * Moves and then recycles a pooled coin. setBegin places it at a fixed start position with a tiny
 * scale and Y rotation 180. Update then eases it toward a fixed end position and a larger scale.
 * Two seconds later the coin is handed back to the GamePool that Start found by its tag.
 */
using UnityEngine;

public class coinChange : MonoBehaviour
{
	Vector3 startPosition =new Vector3(0.187f, 64.52f, -21.5f);
	Vector3 endPosition = new Vector3(0.489f, 64.68f, -21.4f);
	Vector3 scale1 = new Vector3(0.001f, 0.001f, 0);
	Vector3 scale2 = new Vector3(0.005f, 0.005f, 0);
	bool ifbegin;
	Transform tr;
	GamePool myGamePool;
	public int colorNum;
	float myTime;
	bool ifdestory;
	public void Start ()
	{
		tr = this.transform;
		// colorNum 0, 1 or 2 selects the pool tagged red, blue or yellow.
		if(colorNum==0)
		myGamePool=(GamePool)GameObject.FindGameObjectWithTag("red").GetComponent("GamePool");
		else if(colorNum==1)
		myGamePool=(GamePool)GameObject.FindGameObjectWithTag("blue").GetComponent("GamePool");
		else if(colorNum==2)
		myGamePool=(GamePool)GameObject.FindGameObjectWithTag("yellow").GetComponent("GamePool");
	}
	
	public void Update ()
	{
		if(transform.gameObject.active)
		{
			if(ifbegin)
			{
				// Eases from where the coin is now, closing Time.deltaTime of the gap each frame.
				tr.position = Vector3.Slerp(tr.position,endPosition, Time.deltaTime);
				tr.localScale = Vector3.Slerp(tr.localScale,scale2,Time.deltaTime);
			}
		}
		if(ifdestory)
		{

			// The deadline is set in setBegin. Both flags are cleared before the unspawn, so the
			// coin stays still until setBegin is called again.
			if(myTime<Time.time)
			{
				ifdestory =false;
				ifbegin = false;
				myGamePool.KillTorpedo(this.transform.gameObject);
			}
		}
	}

	public void setBegin()
	{
		ifdestory = true;
		ifbegin = true;
		transform.position = startPosition;
		transform.localScale = scale1;
		Debug.Log("fuck"+Time.time);
		myTime= Time.time+2;
		Quaternion quat = transform.localRotation;
		// Keeps the current X and Z rotation and forces Y to 180.
		quat = Quaternion.Euler(quat.eulerAngles.x, 180, quat.eulerAngles.z);
		transform.localRotation = quat;
	}
}
