/*
 * Returns a bullet hole to its pool after 7 seconds; integer Random.Range excludes its upper
 * bound, so the delay is never 8.
 */
using UnityEngine;

public class BulletHoleDestruction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
    void OnEnable()
    {
        Invoke("Destruct", Random.Range(7, 8));
    
    }


    void OnDisable()
    {
       CancelInvoke();
    }

    void Destruct()
    {

        TheGamePoolManager.PutObjectInPool((int)TheGamePoolManager.PoolPropertyIndex.BULLETHOLE, this.gameObject);
    }




}
