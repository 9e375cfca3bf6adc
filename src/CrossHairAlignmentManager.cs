using UnityEngine;

public class CrossHairAlignmentManager : MonoBehaviour {
	
	
	public Transform mainCameraTransform ;
	
	Transform myTransform ;

	Vector3 TargetLocation ;
	
	public float damping = 1f ;
	
	// Use this for initialization
	void Start () {
        
		
		myTransform = transform ;
		
		if(!mainCameraTransform)
			mainCameraTransform = Camera.main.transform ;

        // This is a direction, not a world point, and is used as a look target only until the
        // first raycast hit.
        TargetLocation = mainCameraTransform.forward; // make it use the origin cuz transform.foroward is acually just 5 units ahead
	}
	
	// Update is called once per frame
	void Update () {
			SmoothLookAt();
			Align() ;
	}
	
	void Align()
	{
		Vector3 Direction = myTransform.forward ;
		
		Ray ray = new Ray(myTransform.position, Direction);
		RaycastHit hit;
		// Without a hit within 1000 units the previous target stays.
		if( Physics.Raycast (ray ,out hit ,1000f) )
		{
			Vector3 point = hit.point;
        
			TargetLocation = point ;
		}
			
		
	}
	
	
	void SmoothLookAt () 
	{
		// The camera eases toward the aim point, then its yaw is clamped.
		Quaternion rotation = Quaternion.LookRotation (TargetLocation-mainCameraTransform.position);
		mainCameraTransform.rotation  = Quaternion.Lerp(mainCameraTransform.rotation, rotation, Time.deltaTime * damping * PlayerController.relativeTimeFactor);

        Vector3 EulerAngles = mainCameraTransform.localEulerAngles;
        EulerAngles.y = CustomAngleClamp(EulerAngles.y, -30f, 10f);
        mainCameraTransform.localEulerAngles = EulerAngles;

    }

    /// <summary>
    /// Euler yaw arrives in 0 to 360; values above 180 are read as negative. With min -30 and max
    /// 10, 340 returns -20 and 320 returns -30.
    /// </summary>
    float CustomAngleClamp(float val, float min, float max)
    {//same as mathf.clampangle in positive l direction , opposite on the n entire range of -max to 180 are allowed to be on the other side..
        //-min to 0 are allowed on positive side
        bool IsNegative = false;

        if (val > 180f)
        {// flip them if negative
            val = 360f - val;

            // A mirrored value above -min returns min, so 320 gives -30.
            if (val > -min)
                return min;

            IsNegative = true;
        }
        
        // Min is negative, so this branch only triggers on unmirrored input if min is set
        // positive.
        if (val < min)
            return min;
        else if (val > max && !IsNegative)
            return max;
        
        if (IsNegative)
            val = -val;

        return val;

    }

}
