/*
 * Caches the player object's animation, transform and CharacterController, and finds two scene
 * transforms by name. It also keeps a copy of the spine's local angles so the z angle can be put
 * back after animation overwrites it. The constructor takes the first copy when it runs.
 */
using UnityEngine;

[System.Serializable]
public class MainObjectProperties  
{
	public GameObject gameObjectLink ;
	public Animation animtionLink;
	public CharacterController characterControllerLink ;
	public Transform transformLink ;
	public Transform Bip01Spine1 ;
	public Transform BulletSpawnDirection ;
	
	Vector3 localEulers;
	
	public MainObjectProperties(GameObject obj)
	{
		gameObjectLink = obj ;
		animtionLink = obj.animation ;
		transformLink = obj.transform ;
		characterControllerLink = ((CharacterController)obj.GetComponent(typeof(CharacterController))) ;
		// GameObject.Find searches the whole scene by exact name, so a scene without these objects
		// makes the constructor throw.
		Bip01Spine1 = GameObject.Find("Bip01 Spine1").transform ;
		BulletSpawnDirection = GameObject.Find("BulletSpawnDirection").transform ;
		SaveCurrentSplineRotation() ;
	}
	
	public void SaveCurrentSplineRotation()
	{
		localEulers = Bip01Spine1.localEulerAngles ;
	}
	
	public void RevertToLastSplineRotation()
	{
		// Only z is restored; x and y keep whatever the current animation frame set.
		Vector3 vec = Bip01Spine1.localEulerAngles;
		vec.z = localEulers.z;
		Bip01Spine1.localEulerAngles = vec ;
	}
}
