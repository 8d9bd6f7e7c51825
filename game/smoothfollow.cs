/*
 * Camera follow: each LateUpdate it can ease to a point behind and above the target, then looks at
 * it, and can add a timed random shake. Public methods toggle following, set height and target,
 * and start shakes.
 */
using UnityEngine;

public class smoothfollow : MonoBehaviour {
	public Transform target;
	public bool iflook;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 1.0f;
	public float rotationDamping = 1.0f;
	private bool ifShake = false;
	private float shakeTime;
	private bool ifdead = false;
	private Transform tr;
	float wantedRotationAngle;
	float wantedHeight;
	float currentRotationAngle;
	float currentHeight;
	Quaternion currentRotation;
	void  Awake (){
		tr = transform;
	}
	void Start(){
	}
	void  LateUpdate (){
		// Jitter of up to 0.1 per axis each frame; when iflook is true the position reset below
		// overwrites it, so it persists only otherwise.
		if (ifShake == true && shakeTime > Time.time) {
						float x = Random.Range (0.1f, -0.1f);
						float y = Random.Range (0.1f, -0.1f);
						float z = Random.Range (0.1f, -0.1f);
						tr.position += new Vector3 (x, y, z);
				} else if (ifShake == true && shakeTime <= Time.time) {
						ifShake = false;
				}
		if (!ifdead) {	
						if (!target) {
								return;
						}

						if (iflook == true) {

								// 目標とする角度と高さを求める
								wantedRotationAngle = target.eulerAngles.y;
								wantedHeight = target.position.y + height;

								// 現在の角度と高さを求める
								currentRotationAngle = tr.eulerAngles.y;
								currentHeight = tr.position.y;

								// 現在の角度と高さを、目標とする角度と高さに少しずつ移動する
								currentRotationAngle = Mathf.LerpAngle (
					currentRotationAngle,
					wantedRotationAngle,
					rotationDamping * Time.deltaTime
								);
								currentHeight = Mathf.Lerp (
					currentHeight,
					wantedHeight,
					heightDamping * Time.deltaTime
								);

								// 現在の角度（Y軸）で回転する量を Quaternion に変換する
								currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

								// キャラクタからカメラまでの距離と、補正した角度、高さを設定する
								tr.position = target.position;
								// Example: at angle 90 the rotated forward is (1,0,0), so with
								// distance 10 the camera sits 10 units on the target's negative x
								// side.
								tr.position -= currentRotation * Vector3.forward * distance;
								tr.position = new Vector3 (tr.position.x, currentHeight, tr.position.z);

						}
						// キャラクタの方を見る
						tr.LookAt (target);
				}
	}
	public void setifdead(){
		ifdead = false;
	}
	public void setlook(){
		iflook = true;
	}
	public void notsetlook(){
		iflook = false;
	}
	public void SetLowheight(){
		height = -1.5f;
	}
	public void SetHighHeigh(){
		height = 2.2f;
	}
	/// <summary>
	/// num 1 also stops following and looking until a later call clears ifdead; other values keep
	/// the previous shakeTime.
	/// </summary>
	public void ShakeCamera(int num){
		ifShake = true;
		if (num == 1) {
						ifdead = true;
						shakeTime = Time.time + 0.7f;
				}else if (num == 0) {
						ifdead = false;
						shakeTime = Time.time + 0.7f;
				}else if (num == 6) {
						shakeTime = Time.time +6.0f;
				}
	}
	public void setTarget(GameObject see){
		target = see.transform;
	}
}
