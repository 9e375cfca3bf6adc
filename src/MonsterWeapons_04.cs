/*
 * Spawns pooled effects at RightFinger for a monster's attacks: either a debris burst that can
 * also knock the player, or a bullet aligned to the given rotation.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MonsterAI))]
public class MonsterWeapons_04 {
	
	public Transform RightFinger;
	
	public void CreateSlamParticleAndDamage() {
		
		GameObject createdEffect = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.ROCKDEBRISPARTICLES, false);
		createdEffect.transform.position = RightFinger.position;
		createdEffect.SetActive(true);
		
		Vector3 playerDir = (MonsterAIParametersAndCommunication.MainPlayer.position 
							- RightFinger.position).normalized;
		
		// The knock applies only while the player is alive and within 6 units of the finger on
		// every axis. The unit vector from finger to player is passed as its direction.
		if(!GameOverAndScore.Instance.isPlayerDead && 
		FuzzyComparisionVectors(RightFinger.position,
			MonsterAIParametersAndCommunication.MainPlayer.position, 6f)) {
			
			MonsterAIParametersAndCommunication.plrCntrl.GroundAttack(playerDir);
		}
	}
	
	public void ShootBullet(Vector3 eulers) {
		
		GameObject createdEffect = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.MONSTERBULLET, false);
		createdEffect.transform.position = RightFinger.position;
		createdEffect.transform.eulerAngles = eulers;
		createdEffect.SetActive(true);
		
	}
	
	bool FuzzyComparisionVectors(Vector3 v1, Vector3 v2, float error) {
		
		Vector3 temp = v1 - v2;
		if(Mathf.Abs(temp.x) > error) {
			return false;
		}
		if(Mathf.Abs(temp.y) > error) {
			return false;
		}
		if(Mathf.Abs(temp.z) > error) {
			return false;
		}
		return true;
	}
}
