/*
 * Keeps a running road of pooled segments. StartInitRoads returns every current segment to
 * ObjectPool after its own recycle coroutine finishes, picks a start point, and builds the first
 * segment. createRoad takes the next tag from RoadManager, places that segment so its start meets
 * the given point, and lets it build its following pieces. TriggerEnd, given a trigger under a
 * segment, builds the next segment at that segment's end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour {
	
	public static MapManager self;
	
	public Transform startPoint1;
	public Transform startPoint0;
	
	private Transform startPoint;
		
	private List<NewRoadInfo> roadInfos;
	private List<GameObject> curRoads;
	
	private StreetUtil curStreetUtil;
	
	private RoadManager roadManager;
	private ObjectPool objPool;
	
	private int nowStep;
	
	void Awake() {
		self = this;
	}
	
	// Use this for initialization
	void Start () {
		roadManager = RoadManager.self;
		objPool = ObjectPool.self;
		
		curRoads = new List<GameObject>();
		roadInfos = new List<NewRoadInfo>();
		
		StartInitRoads();
	}
	
	public void StartInitRoads(){
		nowStep = 0;
		roadManager.reset();
		roadInfos.Clear(); 
		
		// Teach id 0 picks startPoint0; any other value picks startPoint1.
		if(buttoncontrol.buttoncontrolScript.GetTeachId() == 0){
			startPoint = startPoint0;
		}else{
			startPoint = startPoint1;
		}
		
		StartCoroutine(initRoads());
	}
	
	GameObject _roadObj;
	StreetUtil _roadSu;
	
	IEnumerator initRoads(){
		
		while(curRoads.Count > 0){
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			
			objPool.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}
		
		Vector3 _loc = startPoint.position;
		Quaternion _rot = startPoint.rotation;
		
		yield return StartCoroutine(createRoad(_loc, _rot));
	}
	
	RoadUtil _ru;
	
	IEnumerator createRoad(Vector3 _loc, Quaternion _rot){
		// Once two segments are live, the oldest is recycled before a new one is added.
		if(curRoads.Count >= 2){
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			
			objPool.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}
		
		roadManager.generateNextRoad(roadInfos);
		// generateNextRoad appends four entries; only the first becomes this segment, and the
		// other three are passed to it.
		NewRoadInfo nri = roadInfos[0];
		
		roadInfos.RemoveAt(0);
		
		_roadObj = objPool.getObject(nri.Tag);
		_roadSu = _roadObj.GetComponent<StreetUtil>();
		_ru = _roadSu.myRoadUtil;
		
		_roadObj.transform.rotation = _rot;
		_roadObj.transform.position = _ru.translateToParentPosition(_loc);
		_roadObj.active = true;
		
		curRoads.Add(_roadObj);
		
		yield return StartCoroutine(_roadSu.createNextRoad(roadInfos));	
		
		// Cleared so the next call starts from an empty list.
		roadInfos.Clear();
	}
	
	string _name;
	int _index;
	StreetUtil _su;
	Vector3 _newLocation;
	Quaternion _newRot;
	
	public void TriggerEnd(GameObject other){
		// Counted before the triggered check, so a repeated hit still adds 10.
		nowStep += 10;
		
		_name = other.name;
		// The number is read from the fourth character of the trigger's name on; for example a
		// name End2 gives 2.
		_index = int.Parse(_name.Substring(3));
		_su = other.transform.parent.parent.GetComponent<StreetUtil>();
		// A segment already triggered is ignored, so one end spawns only one new segment.
		if(_su.IsTriggered()){
			return;
		}
		_su.TriggerRoad(_index);
		
		_newLocation = _su.GetEndLocation();
		_newRot = _su.GetEndRotation();
		
		StartCoroutine(createRoad(_newLocation, _newRot));
		

	}
	
	public void StepIncrease(){
		nowStep += 10;
	}
	
	public int NowStep{
		get{return nowStep;}
		set{nowStep = value;}
	}
}
