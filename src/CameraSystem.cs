/*
 * Keeps a camera at one of three offsets around a target, preferring the first and falling back
 * when it is blocked; a self-rescheduling check picks the index and Update eases the local
 * position toward it.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour {
		
		public Transform Target ;
	
		public Vector3 IdealPosition ;
		public Vector3 Position2 ;
		public Vector3 Position3 ;

	
		Vector3[] CameraPositions  = new Vector3[3] ;
	
	    Transform myTransform ;

		public LayerMask ColliderLayerMask ;
		
		int IndexOfCameraPositions ;
	
		public float damping = 5f ;
	
		public float RadiusOfOverlapSphere = 1f ;

	void Start () 
	{
		myTransform = transform ;
		CameraPositions[0] = IdealPosition ;
		CameraPositions[1] = Position2 ;
		CameraPositions[2] = Position3 ;
		
		Invoke("Invoke_ExecuteCameraSystem",0f) ;
	}

	void ExecuteCameraSystem()
	{
		Vector3 IdealPositionTransformed = Target.TransformPoint(CameraPositions[0]) ;
		
		// An offset counts as blocked if colliders on the mask overlap a sphere at it or lie on
		// the line from the target to it; index 2 is used whenever both 0 and 1 are blocked,
		// without testing it.
		if (Physics.OverlapSphere(IdealPositionTransformed, RadiusOfOverlapSphere, ColliderLayerMask).Length > 0 //or else if it hits the linecast, 1st is a coll wid d spere, second is name sez it all
            || Physics.Linecast(Target.position, IdealPositionTransformed, ColliderLayerMask))
		{
			Vector3 SecondIdealPositionTransformed = Target.TransformPoint(CameraPositions[1]) ;
			IndexOfCameraPositions = 1 ;
				
			if (Physics.OverlapSphere(SecondIdealPositionTransformed, RadiusOfOverlapSphere, ColliderLayerMask).Length > 0 || Physics.Linecast(Target.position, SecondIdealPositionTransformed, ColliderLayerMask)) {
				IndexOfCameraPositions = 2 ;
					
			} 
				

		} 
		else
		{
			IndexOfCameraPositions  = 0 ;
		}
				

	}
	
	void Invoke_ExecuteCameraSystem()
	{
		ExecuteCameraSystem() ;
		// With relativeTimeFactor 0.5, a drawn delay of 0.1 s waits 0.2 s.
		Invoke("Invoke_ExecuteCameraSystem", Random.Range (0.05f,0.2f)  /PlayerController.relativeTimeFactor ) ;// virtually unaffected by relative time
	}
	// Update is called once per frame
	void Update () 
	{
		
		myTransform.localPosition = Vector3.Slerp( myTransform.localPosition, CameraPositions[IndexOfCameraPositions] , Time.deltaTime * damping * PlayerController.relativeTimeFactor  ) ;
		
	}
}
