/*
 * Decorates one road piece with pickups. Awake records the coin holder's child transforms as coin
 * slots; ShowCoins and ShowSkill fill them from ObjectPool, and OnDisable returns each fetched
 * coin and skill to the pool. While enabled, it is subscribed to ObjectPool's bridgeDelegate, so
 * one call can set the bridge on every enabled piece.
 */
using UnityEngine;

public class ObjectUtil : MonoBehaviour {
	
	public GameObject coin;
	public GameObject other;
	public GameObject skill;
	public GameObject bridge;
	
	Transform[] coinLocs;
	
	int coinCount;
	GameObject[] coins;
	
	GameObject skillObj;
	
	ObjectPool.BridgeDelegate bridgeDelegate;

	void Awake () {
		
		// Built once so OnDisable removes the same delegate instance that OnEnable added.
		bridgeDelegate = new ObjectPool.BridgeDelegate(ActiveBridge);
		
		coinCount = coin.transform.GetChildCount();
		// With no coin children the arrays stay null and the coin loops never run.
		if(coinCount > 0){
			coinLocs = new Transform[coinCount];
			coins = new GameObject[coinCount];
			for(int i=0;i<coinCount;i++){
				coinLocs[i] = coin.transform.GetChild(i);
			}
		}
	}
	
	public void ShowCoins(bool show) {
		if(show){
			for(int i=0;i<coinCount;i++){
				coins[i] = ObjectPool.self.getObject("coin");
				coins[i].transform.position = coinLocs[i].transform.position;
				coins[i].SetActiveRecursively(true);
			}
		}
	}
	
	public void ShowSkill(bool show){
		if(show){
			// Integer Random.Range excludes its upper bound, so the tag is skill1 to skill4.
			skillObj = ObjectPool.self.getObject("skill" + Random.Range(1, 5));
			skillObj.transform.position = skill.transform.position;
			skillObj.transform.rotation = skill.transform.rotation;
			skillObj.SetActiveRecursively(true);
		}
	}
	
	void ActiveBridge(bool active){
		if(bridge == null){
			return;
		}
		bridge.active = active;
	}
	
	void OnEnable(){
		if(buttoncontrol.buttoncontrolScript != null){
			ActiveBridge(buttoncontrol.buttoncontrolScript.showBridge);
		}
		if(ObjectPool.self != null){
			ObjectPool.self.bridgeDelegate += bridgeDelegate;
		}
		other.SetActiveRecursively(true);
	}
	
	void OnDisable(){
		ObjectPool.self.bridgeDelegate -= bridgeDelegate;
		
		for(int i=0;i<coinCount;i++){
			if(coins[i] != null){
				ObjectPool.self.addObject(coins[i]);
				coins[i] = null;
			}
		}
		
		if(skillObj != null){
			ObjectPool.self.addObject(skillObj);
			skillObj = null;
		}
	}

	
}
