/*
 * Turns off the barrel's collider and makes its rigidbody kinematic until a renderer sees it,
 * restores physics while visible, and turns it off again once it leaves view.
 */
using UnityEngine;

[AddComponentMenu("PrileTec/Add BarrelHealthAndDestruction")]
public class BarrelHealthAndDestruction : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		gameObject.isStatic = false;
		gameObject.tag = "BARRELS_AND_BOX";
		SetPhysics(false);

	}
	
	private void SetPhysics(bool enable)
	{
		if(collider)
		{
			collider.enabled = enable;
		}
		if(rigidbody)
		{
			rigidbody.isKinematic = !enable;
		}
	}
	
	void OnBecameVisible()
	{
		SetPhysics(true);
	}
	void OnBecameInvisible()
	{
		SetPhysics(false);
	}
}
