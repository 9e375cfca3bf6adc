/*
 * After Delay seconds, combines this object's children for static batching.
 */
using UnityEngine;

[AddComponentMenu("Game Tools/Add StaticBatchAtRunTime")]
public class StaticBatchAtRunTime : MonoBehaviour {
	
	public float Delay = 0.3f;
	// Use this for initialization
	void Start () {
		print(this + "," + name);
		Invoke("Process", Delay);
	}
	
	void Process() {
	
		StaticBatchingUtility.Combine(gameObject);
	}
}
