/*
 * Sets the camera's aspect once at start, then removes this component.
 */
using UnityEngine;

public class CameraAspectChanger : MonoBehaviour {

	public float aspect;
	
	void Start () 
	{
		camera.aspect = aspect;
		Destroy(this);
	}
	
	
}
