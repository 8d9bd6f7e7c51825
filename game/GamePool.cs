/*
 * Wraps a single GameObjectPool built from one prefab and filled in Awake. It gives out instances
 * at a position and rotation, or also at a scale, and takes them back through KillTorpedo.
 * coinChange finds this component through tagged objects and returns itself here.
 */
using UnityEngine;

public class GamePool : MonoBehaviour {
	public GameObject torpedoPrefab;
	private GameObjectPool torpedoPool;
	private int torpedoPrefabsToPreAllocate;
	public void Awake() {
		// The pool capacity is twice the preallocated count. InitializeGameObject, which is empty,
		// is passed to the pool as its callback.
		this.torpedoPool = new GameObjectPool(this.torpedoPrefab, this.torpedoPrefabsToPreAllocate * 2, this.InitializeGameObject, false);
		this.torpedoPool.PrePopulate(this.torpedoPrefabsToPreAllocate);
	}
	public void InitializeGameObject(GameObject target){
	}
	public void KillTorpedo(GameObject obj){
		this.torpedoPool.Unspawn(obj);
	}
	public GameObject SpawnGameObject(Vector3 spawnPoint, Vector3 eulerAngles) {	
		return this.torpedoPool.Spawn(spawnPoint, Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z));
		
	}	
	
	public GameObject SpawnGameObject(Vector3 spawnPoint, Vector3 eulerAngles, int level) {	
		GameObject instance = this.torpedoPool.Spawn(spawnPoint, Quaternion.identity);
		// This overload sets rotation after spawning, through eulerAngles, instead of passing it
		// to Spawn.
		instance.transform.eulerAngles = eulerAngles;
		return  instance;
		
	}	
	public GameObject CoinSpawnGameObject(Vector3 spawnPoint, Vector3 eulerAngles , Vector3 scale)
	{
		GameObject instance = this.torpedoPool.Spawn(spawnPoint, Quaternion.identity);
		instance.transform.eulerAngles = eulerAngles;
		// Scale is set here in addition to position and rotation, which the other spawn methods
		// leave untouched.
		instance.transform.localScale = scale;
		return  instance;
	}
}
