/*
 * Marks a road piece's start and end points and forwards coin and skill requests to the ObjectUtil
 * on the same object.
 */
using UnityEngine;

public class RoadUtil : MonoBehaviour {
	
	
	public RecycleObjects m_recycleObjectDelegate;
	
	public Transform m_start;
	public Transform m_end;
	
	ObjectUtil objUtil;


    // Use this for initialization
	void Awake () {
	
		objUtil = GetComponent<ObjectUtil>();
		
	}
	
	void Start(){
		m_recycleObjectDelegate += new RecycleObjects(recycle);
	}
	
	public Vector3 translateToParentPosition(Vector3 v){
		// Gives the root position that puts m_start on v: with the root at 0, m_start at x 2 and v
		// at x 10, the result is x 8.
		return v - m_start.position + transform.position;
	}
	
	public Vector3 getNextPosition(){
		return m_end.position;
	}
	
	public Quaternion getNextRotation(){
		return m_end.rotation;
	}
	
	public void ShowCoin(bool flag){
		objUtil.ShowCoins(flag);
	}
	
	public void ShowSkill(bool flag){
		objUtil.ShowSkill(flag);
	}
	
	public delegate void RecycleObjects();
	
	void recycle(){
	}

}
