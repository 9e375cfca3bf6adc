/*
 * Holds the player's tunable speeds, health and joystick reference. Init must run before
 * ProcessHeath or UpdateHealthBar, because it finds HealthBar, refills health and starts in the
 * RUN state. The health bar is scaled on x to the fraction of health remaining.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerProperties  
{
	public enum  MovementState : int
	{
		WALK,
		RUN
	}
	
	public string Name = "Alex" ;
	public float WalkSpeed = 10f ;
	public float RunSpeed = 20f ;
	public float MaxHealth = 100f ;
	public Vector2 SpeedOfMouseMovement = Vector2.one;
	
	[HideInInspector]
	public float currentHealth ;
	[HideInInspector]
	public Transform HealthBar;
	
	public TheJoyStick joyStick ;
	public MovementState currentMovementState;

	public void Init()
	{
		currentHealth = MaxHealth ;
		currentMovementState = MovementState.RUN ;
		HealthBar = GameObject.Find("HealthBarMain").transform;
	}
	
	public float CurrentSpeed()
	{
		if(currentMovementState == MovementState.RUN)
			return RunSpeed ;
		else if(currentMovementState == MovementState.WALK)
			return WalkSpeed ;
		else return 0 ;
	}
	
	public bool ProcessHeath(int damage) //returns if died or not
	{
		// With MaxHealth 100 and 10 health left, 20 damage clamps health to 0, scales the bar to 0
		// and returns true.
		currentHealth -= damage ;
		if(currentHealth < 0)
		{
			currentHealth = 0 ;
		}
		HealthBar.localScale = new Vector3(currentHealth/MaxHealth , 1 , 1) ;
		if(currentHealth <= 0)
		{
			return true;
		} 
		return false;
	}

	public void UpdateHealthBar()
	{
		HealthBar.localScale = new Vector3(currentHealth/MaxHealth , 1 , 1) ;
	}
}
