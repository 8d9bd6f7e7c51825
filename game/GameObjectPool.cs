/*
 * Recycles instances of one prefab as a stack: Unspawn deactivates an object and pushes it, while
 * Spawn pops the most recently freed one, or creates one if none is free, then positions and
 * activates it. Create clones the prefab, deactivates it and runs the initialization function, so
 * initialization runs once per instance rather than once per spawn.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps inactive instances of one prefab for reuse. Spawn instantiates a new one when none is free.
/// </summary>
public class GameObjectPool {
	private GameObject prefab;
	private List<GameObject> free;
	private System.Action<GameObject> initializationFunction;
	private bool setActiveRecursively;
	/// <summary>
	/// initialCapacity only sizes the list; PrePopulate is what creates instances.
	/// </summary>
	public GameObjectPool(GameObject prefab, int initialCapacity, System.Action<GameObject> initializationFunction, bool setActiveRecursively) {
		this.prefab = prefab;
		this.free = new List<GameObject>(initialCapacity);
		this.initializationFunction = initializationFunction;
		this.setActiveRecursively = setActiveRecursively;
	}
	public void PrePopulate(int count) {
		for(int i=0;i<count;i++){
			this.free.Add(this.Create());
		}
	}
	public GameObject Spawn(Vector3 position, Quaternion rotation) {
		GameObject instance;
		if(this.free.Count > 0){
			instance = this.free[this.free.Count - 1];
			this.free.RemoveAt(this.free.Count - 1);
		}else{
			instance = this.Create();
		}
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		this.SetActive(instance, true);
		return instance;
	}
	public void Unspawn(GameObject obj) {
		this.SetActive(obj, false);
		this.free.Add(obj);
	}
	private GameObject Create() {
		GameObject instance = (GameObject)Object.Instantiate(this.prefab);
		this.SetActive(instance, false);
		this.initializationFunction(instance);
		return instance;
	}
	/// <summary>
	/// The recursive form also sets each child's own active flag, not only the root's.
	/// </summary>
	private void SetActive(GameObject obj, bool active) {
		if(this.setActiveRecursively){
			obj.SetActiveRecursively(active);
		}else{
			obj.SetActive(active);
		}
	}
}
