/*
 * Tracks a vertical speed that grows by gravity times scaled frame time while airborne and resets
 * to zero on the ground.
 */
using UnityEngine;

public class PlayerGravity 
{
	
	float Speed ;
	float Acceleration ;
	float TimeGravityStarted ;
	
	public PlayerGravity()
	{
		Acceleration = Physics.gravity.y ;
	}
		
	public Vector3 Simulate(bool isGrounded)
	{
		if(isGrounded)
		{
			Speed = 0 ;
		}
		else
		{
			Speed = Speed + Acceleration*Time.deltaTime*PlayerController.relativeTimeFactor;
		}
		
		return new Vector3(0,Speed,0) ;
	}
}
