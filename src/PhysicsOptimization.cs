/*
 * Turns an object's collider off and makes its rigidbody kinematic while the main camera is more
 * than 20 units away, and turns them back on when it comes closer. Polling starts after 3 seconds.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game Tools/Add PhysicsOptimization")]
public class PhysicsOptimization : MonoBehaviour {
	
	public Transform MainCameraTransform;
		
	Transform myTransform;
	bool isPhysicsEnabled;
	
	void Start () {
		StartCoroutine("Init");
		
	}
	
	IEnumerator Init() {
		
		yield return new WaitForSeconds(3f);
		MainCameraTransform = Camera.main.transform;
		myTransform = transform;
		SetPhysics(false);
		Invoke("Check", Random.Range(0.1f, .6f));
		
	}
	
	void SetPhysics(bool enable) {
	
		isPhysicsEnabled = enable;
		if(collider) {
			collider.enabled = enable;
		}
		if(rigidbody) {
			rigidbody.isKinematic = !enable;
		}
	}
	
	void Check() {
		
		if(MainCameraTransform) {
			float dist = (MainCameraTransform.position - myTransform.position).sqrMagnitude;
			// Comparing squared distance against 400 avoids a square root; at exactly 20 units
			// physics stays on.
			if(dist > 20f*20f) {
				if(isPhysicsEnabled) {
					SetPhysics(false);
				}
			}
			else {
				if(!isPhysicsEnabled) {
					SetPhysics(true);
				}
			}
		}
		
		Invoke("Check", Random.Range(0.1f,0.6f));
	}
	
	void OnLevelWasLoaded(int level) {
		
		if(level == 2) {
			StartCoroutine("Init");
		}
	}
	
}
