/*
 * Raycasts each left click from the main camera up to 100 units; after 20 hits on a collider named
 * DebugTrapDoorInit, a hit on one named Final enables the DebugTrapDoor component on this object.
 */
using UnityEngine;

public class DebugTrapDoorInit : MonoBehaviour
{
	
	DebugTrapDoor debugTrapDoor;
	bool canClickFinal;
	int Counter;
	void Start () 
	{
		debugTrapDoor = GetComponent<DebugTrapDoor>();
		Counter = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			
			Vector2 screenTouch = Input.mousePosition;
			RaycastHit hitInfo;
			
			if(Physics.Raycast(Camera.main.ScreenPointToRay(screenTouch),out hitInfo,100))
			{
				string name = hitInfo.collider.name;
				
				if(name == "DebugTrapDoorInit")
				{
					Counter ++;
					// The flag is set only when the count reaches exactly 20; later clicks keep
					// counting and the flag stays set.
					if(Counter == 20)
					{
						canClickFinal = true;
					}
					
				}else
				{
					if(canClickFinal)
					{
						if(name == "Final")
						{
							debugTrapDoor.enabled = true;
						}
					}
				}
			}	
		}
	}
}
