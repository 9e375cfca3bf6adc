/*
 * Carries a damage source point, hit point and damage kind, passed as the argument of an
 * AquireDamage message.
 */
using UnityEngine;

public class DamageManager
{
	public Vector3 DamageSource ;
	public Vector3 DamagePosition ;
	public enum DamageType {KICK,NORMALBULLET,ENERYBLAST,GROUNDENERGY,LASER,BLACKRADIATION}
	
	public DamageType damageType;
	
	public DamageManager(Vector3 source, Vector3 on, DamageType dmgType)
	{
		DamageSource = source ;
		DamagePosition = on ;
		damageType= dmgType ;
	}
	
}
