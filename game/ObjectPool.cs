/*
 * Pools inactive GameObjects in lists keyed by tag. Awake preinstantiates each prefab as many
 * times as the last two characters of its name give. addObject deactivates an object, parks it at
 * (1000,1000,1000) and files it under its tag; getObject hands out the oldest stored one or, if
 * none, an inactive new copy of the first prefab with that tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {

	
	public static ObjectPool self;
	
	public GameObject[] prefabs;
	
	Dictionary<string, List<GameObject>> dics;
	
	Vector3 initLocation ;
	
	public delegate void BridgeDelegate(bool active);
	
	public BridgeDelegate bridgeDelegate;
	
	// Use this for initialization
	void Awake () {
		self = this;
		
		dics = new Dictionary<string, List<GameObject>>();
		initLocation = Vector3.one * 1000;
		
		initObjects();
	}
	
	void initObjects(){
		int size = prefabs.Length;
		
		string s;
		int count =  0;
		for(int i=0;i<size;i++){
			s = prefabs[i].name;
			
			// For example a prefab named road_05 gets five copies; a name whose last two
			// characters are not digits throws here.
			count = int.Parse(s.Substring(s.Length - 2));
			
			for(int j=0;j<count;j++){
				addObject((GameObject)Instantiate(prefabs[i]));
			}
		}
	}
	
	public void addObject(GameObject _obj){
		_obj.SetActiveRecursively(false);
		_obj.transform.position = initLocation;
	
		string _tag = _obj.tag;
		
		if(dics.TryGetValue(_tag, out tmpList)){//如果有现成的队列
			tmpList.Add(_obj);
		}else{//如果没有现成的队列
			tmpList = new List<GameObject>();
			tmpList.Add(_obj);
			dics.Add(_tag, tmpList);
		}
	}
	
	List<GameObject> tmpList;
	GameObject tmpGo;
	
	public GameObject getObject(string _tag){
		if(dics.TryGetValue(_tag, out tmpList)){
			if(tmpList.Count > 0){
				tmpGo = tmpList[0];
				tmpList.RemoveAt(0);
				return tmpGo;
			}
		}
		
		for(int i=0;i<prefabs.Length;i++){
			if(prefabs[i].CompareTag(_tag)){
				tmpGo = (GameObject)Instantiate(prefabs[i], initLocation, Quaternion.identity);
				tmpGo.SetActiveRecursively(false);
				return tmpGo;
			}
		}
		
		// Reached only when no prefab carries the tag.
		return null;
		
	}


}
