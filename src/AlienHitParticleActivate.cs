/*
 * When something enters this object's trigger, every object in AllParcticles is switched on and
 * this component disables itself.
 */
using UnityEngine;

public class AlienHitParticleActivate : MonoBehaviour {

    #region Fields (1) 

    public GameObject[] AllParcticles;

    #endregion Fields 

    #region Methods (1) 

    void OnTriggerEnter()
    {
        foreach(GameObject particle in AllParcticles)
        {
            particle.SetActive(true);
        }
        enabled = false;
    }

    #endregion Methods 
}
