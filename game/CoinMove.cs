/*
 * When something enters this trigger while player.magnet is set, a coroutine pulls the coin toward
 * the player every frame until the coin is deactivated.
 */
using UnityEngine;
using System.Collections;

public class CoinMove : MonoBehaviour {

	private const float magnetDis = 10f;
	private const float disableDis = 20f;
	private const float enableDis = 2f;
	private buttoncontrol btnCtrl;
	
	private Transform playerLoc;
	
	public Transform coin;
	
	private float tmpDis;

	void Start () {
		btnCtrl = buttoncontrol.buttoncontrolScript;
	}
	
	IEnumerator Move() {
		playerLoc = btnCtrl.myplayer.transform;
		while(coin.gameObject.active){
			// Each frame covers three times the frame time of the remaining gap, so the coin slows
			// as it nears.
			coin.position = Vector3.Lerp(coin.position,playerLoc.position,3 * Time.deltaTime);
			yield return 1;
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(player.magnet){
			StartCoroutine(Move());
		}
	}
}
