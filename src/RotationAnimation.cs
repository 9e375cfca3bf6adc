/*
 * Spins the object around the axes chosen by x, y and z at SpeedofRotation degrees per second,
 * scaled by relativeTimeFactor only under a root named BlackRadiationObject.
 */
using UnityEngine;

[AddComponentMenu("Custom Tools/Add RotationAnimation")]
public class RotationAnimation : MonoBehaviour {
	public bool x ;
	public bool y ;
	public bool z ;
	
	public float SpeedofRotation = 10f ;
	
	Vector3 rotationVector ;
	
	Transform myTransform ;
	
	bool isPlayerRelative ;
	
	void Start () 
	{
		myTransform = transform ;
		
		rotationVector = new Vector3(x?1:0,y?1:0,z?1:0) ;

        if (transform.root.name == "BlackRadiationObject")
            isPlayerRelative = true;

		// With a renderer, spinning starts off and follows visibility through the callbacks below.
		if(renderer)
			enabled = false ;
		
	}
	
	void Update () 
    {
        myTransform.Rotate(rotationVector * Time.deltaTime * SpeedofRotation * (isPlayerRelative ? PlayerController.relativeTimeFactor : 1f));// virtually independent of global time... 
	}
	
	void OnBecameVisible()
	{
		enabled = true ;
	}
	void OnBecameInvisible()
	{
		enabled = false ;
	}
	
	
}
