using UnityEngine;

[AddComponentMenu("PrileTec/RespositionButtonByScreen")]
public class RespositionButtonByScreen : MonoBehaviour
{	// Use this for initialization
	void Start ()
	{
		// actual aspect ratio
		float aspect = (float)Screen.width/Screen.height;
		Vector3 newPos = transform.localPosition;
		// logically we assume that the screen width is 800, now
		// the screen width is width1 = 800/1.33f*aspect
		// we need to move the te object by (width1-800)/2;
		// also normalize it so that it is not scaled up
		float yOffset = 1;
		// The sign flips for screens wider than 4:3 and again for objects right of x = 5.
		if(aspect>4f/3)
			yOffset = -1;
		if(newPos.x>5)
			yOffset *= -1;
		// At 16:9 the aspect is about 1.78, so aspect*3/4-1 is about 0.33, scaled by local x scale
		// and the sign.
		float offset = transform.localScale.x*((aspect*3f/4-1)*yOffset);
		
		Vector3 newScale =  transform.localScale;
		newScale.x *= aspect/(4.0f/3);
		
		// Stretches x from a 4:3 layout: at 16:9, an x of 6 becomes 8 plus the offset.
		newPos.x = newPos.x*aspect/(4.0f/3)+offset;
		transform.localPosition = newPos;
		
		this.enabled= false;
	
	}
	
	
}
