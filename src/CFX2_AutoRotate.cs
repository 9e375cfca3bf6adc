using UnityEngine;

public class CFX2_AutoRotate : MonoBehaviour {
	public Vector3 speed = new Vector3(0, 40, 0);
	
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second per axis, and deltaTime keeps it independent of frame
		// rate.
		transform.Rotate(speed*Time.deltaTime);
	}
}
