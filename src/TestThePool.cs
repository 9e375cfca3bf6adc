using UnityEngine;

public class TestThePool : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	Vector3 RandomPostion(){
		// The int overload excludes the max, so each axis gets -5 to 4.
		return new Vector3( Random.Range(-5,5) , Random.Range(-5,5) , Random.Range(-5,5) );
	}
}
