/*
 * Lays pooled road pieces end to end from one or two start points and tracks which chain is in
 * use. createNextRoad takes pieces from ObjectPool by tag and places each at the previous piece's
 * exit. It fills roads1 starting at side1 and, if side2 is set, roads2 starting at side2.
 * TriggerRoad picks one chain as curRoads, which GetEndLocation and GetEndRotation read, so those
 * need a trigger first. recycleRoads clears the choice and returns every piece to the pool. Start
 * must run first so the lists and pool exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StreetUtil : MonoBehaviour
{
	public RoadUtil myRoadUtil;
	public Transform side1;
	public Transform side2;
	public GameObject level2Pivot;
	
	private RoadUtil curRoadUtil;
	
	private List<GameObject> roads1;
	private List<GameObject> roads2;
	
	private List<GameObject> curRoads;
	
	private ObjectPool pool;
	
	void Start()
	{
		pool = ObjectPool.self;
		roads1 = new List<GameObject>();
		roads2 = new List<GameObject>();
	}
	
	public Vector3 GetEndLocation()
	{
		// Throws if TriggerRoad never ran or the chosen chain is empty.
		int index = curRoads.Count - 1;
		return curRoads[index].GetComponent<RoadUtil>().getNextPosition();
	}
	
	public Quaternion GetEndRotation()
	{
		int index = curRoads.Count - 1;
		return curRoads[index].GetComponent<RoadUtil>().getNextRotation();
	}
	
	public IEnumerator createNextRoad(List<NewRoadInfo> _infos)
	{
		yield return 1;
		
		Vector3 _loc = side1.position;
		Quaternion _rot = side1.rotation;
		
		// Only the first info's tag decides whether a turn_level street starts the chain at
		// level2Pivot.
		if(this.tag.Contains("turn_level") && _infos[0].Tag.StartsWith("scene2"))
		{
			_loc = level2Pivot.transform.position;
			_rot = level2Pivot.transform.rotation;
		}
		
		GameObject go;
		foreach(NewRoadInfo nri in _infos)
		{
			go = pool.getObject(nri.Tag);
			curRoadUtil = go.GetComponent<RoadUtil>();
			go.transform.rotation = _rot;
			go.transform.position = curRoadUtil.translateToParentPosition(_loc);
			// Each piece's exit becomes the next piece's start.
			_loc = curRoadUtil.getNextPosition();
			_rot = curRoadUtil.getNextRotation();
			go.SetActive(true);
			curRoadUtil.ShowCoin(nri.ShowCoin);
			curRoadUtil.ShowSkill(nri.ShowSkill);
			
			roads1.Add(go);
			
			yield return 1;
		}
		
		if(side2 != null)
		{
			_loc = side2.position;
			_rot = side2.rotation;
			
			foreach(NewRoadInfo nri in _infos)
			{
				go = pool.getObject(nri.Tag);
				curRoadUtil = go.GetComponent<RoadUtil>();
				go.transform.rotation = _rot;
				go.transform.position = curRoadUtil.translateToParentPosition(_loc);
				_loc = curRoadUtil.getNextPosition();
				_rot = curRoadUtil.getNextRotation();
				go.SetActive(true);
				curRoadUtil.ShowCoin(nri.ShowCoin);
				curRoadUtil.ShowSkill(nri.ShowSkill);
				
				roads2.Add(go);
				
				yield return 1;
			}
		}
	}
	
	public void TriggerRoad(int _index)
	{
		if (_index == 1)
		{
			curRoads = roads1;
		}
		else
		{
			curRoads = roads2;
		}
	}
	
	public bool IsTriggered()
	{
		// True from TriggerRoad until recycleRoads resets it.
		return curRoads != null;
	}
	
	public IEnumerator recycleRoads()
	{
		curRoads = null;
		foreach(GameObject go in roads1)
		{
			ObjectPool.self.addObject(go);
			yield return 1;
		}
		roads1.Clear();
		
		foreach(GameObject go in roads2)
		{
			ObjectPool.self.addObject(go);
			yield return 1;
		}
		roads2.Clear();
		
		yield return 0;
	}
}
