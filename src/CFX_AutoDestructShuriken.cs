/*
 * Checks its particle system every half second after being enabled; once neither it nor its
 * children have live particles, the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive () 
	{		
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if(!this.particleSystem.IsAlive(true))
			{
				if(OnlyDeactivate)
					this.gameObject.SetActive(false);
				else
					Destroy(this.gameObject);
				break;
			}
		}
	}
}
