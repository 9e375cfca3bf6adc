/*
 * Keeps the referenced script and this component off until the renderer becomes visible, and turns
 * both off again once it is no longer visible.
 */
using UnityEngine;

public class DisableScriptOnVisibilityReferenced : MonoBehaviour {

    public MonoBehaviour referencedScript ;

	// Use this for initialization
	void Start () 
    {
        referencedScript.enabled = false;
        enabled = false;
    }

   void OnBecameVisible()
	{
        referencedScript.enabled = true ;
        enabled = true;
	}
	void OnBecameInvisible()
	{
        referencedScript.enabled = false ;
        enabled = false;
	}
	
}
