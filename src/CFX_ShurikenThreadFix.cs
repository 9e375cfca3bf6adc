/*
 * Turns off emission on every particle system in this object and its children on awake, then one
 * frame later turns emission back on and plays each one.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	
	void Awake ()
    {
        systems = this.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
			ps.enableEmission = false;
		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame ()
    {
		yield return null;
		foreach(ParticleSystem ps in systems)
        {
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
