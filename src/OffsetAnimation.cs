/*
 * Scrolls the main texture offset of the shared material over time, so every renderer using that
 * material moves together.
 */
using UnityEngine;

public class OffsetAnimation : MonoBehaviour {
	
	public bool x=true ;
	public bool y=true ;
	Vector2 Offset ;
	
	public float speed = 1f ;
	
	Material shareMat ;
	
	void Start () 
	{
		shareMat = renderer.sharedMaterial ;
	
	}
	
	void Update () 
	{
		if(x)
			Offset.x += Time.deltaTime * speed ;

		if(y)
			Offset.y += Time.deltaTime * speed ;
		
		shareMat.mainTextureOffset = Offset ;
	}
	
	
}
