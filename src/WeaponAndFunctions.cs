/*
 * Turns the muzzle flash and the shooting controller on together, ignoring repeat calls while the
 * flash is active, and off together.
 */
using UnityEngine;
[System.Serializable]
public class WeaponAndFunctions  
{
	public GameObject MuzzelFlash;
	public ShootingController shootingContrlr;
	public float VisibilityTimer = 0.5f;

    public void Shoot()
	{
		if(!MuzzelFlash.activeInHierarchy)
		{
			MuzzelFlash.SetActive(true) ;
			shootingContrlr.EnableShoot();
		}
	}
	
	public void DeactivateMuzzelFlash()
	{
		MuzzelFlash.SetActive(false) ;
		shootingContrlr.DisableShoot();
	}
}
