/*
 * Spawns monsters near an object named CreationPoint while fewer than five are counted. Creation
 * reschedules itself, first after 5 seconds; each spawn shows a pooled teleport particle and
 * sound, then a coroutine takes the monster from its pool one second later and raises the shared
 * static count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloodCreationAndManager : MonoBehaviour {

    public static int  NumberOfMonstersInArea = 0 ;

	
	 float CreationDelay ;
	
	Transform CreationPoint ;
	
    public static float TimeLevelStarted;
	
	
	// Use this for initialization
	
	void Start () 
	{
        NumberOfMonstersInArea = 0;
        
        Invoke("Creation",5f) ;
		
		CreationDelay = 7f ;
        TimeLevelStarted = Time.time;
        
    }
    void Creation()
    {
        if (enabled)
        {
            if (!CreationPoint)
                CreationPoint = GameObject.Find("CreationPoint").transform; 
            
            if (NumberOfMonstersInArea < 5)
            {
                // Integer Random.Range excludes the maximum, so the x and z offsets are -1 or 0
                // and the y offset is -5 or 0.
                Vector3 Pos = CreationPoint.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1) * 5 ,Random.Range(-1, 1));

                int randomValue;
                // Draws a monster type from 3 to 9, drawing again whenever 8 comes up.
                do
                {
                    randomValue = Random.Range(3, 10);
                   
                }while(randomValue == 8);

                CreateTeleportationParticle(Pos, randomValue);
            }
        }
		
		// Shrinks by ten times the current frame time per call until the delay is 2 seconds or
		// less.
		if(CreationDelay > 2f)
		  CreationDelay -= Time.deltaTime*10f ;
		
		
        Invoke("Creation", CreationDelay);
    }


    void CreateTeleportationParticle(Vector3 pos, int MonsterIndex)
    {
        GameObject TelePort = TheGamePoolManager.GetObjectFromPool((int)TheGamePoolManager.PoolPropertyIndex.FLOODTELEPORTPARTICLE, false);
        TelePort.transform.position = pos;
        TelePort.SetActive(true);

        AudioSource.PlayClipAtPoint(UniversalLinker.Instance.TeleportSound, pos);


        // Position and type travel packed into one Vector4, since a coroutine started by name
        // takes a single argument.
        StartCoroutine("ActualCreation", new Vector4(pos.x, pos.y, pos.z, MonsterIndex));
    }

    System.Collections.IEnumerator ActualCreation(Vector4 data)
    {
        yield return new WaitForSeconds(1f);
        Vector3 pos = new Vector3(data.x, data.y, data.z);
        int MonsterIndex = (int)data.w;


        int PoolIndex = TheGamePoolManager.MonsterTypeToGamePoolIndex(MonsterIndex);

        EditorLogger.Log("PoolIndex :: " + PoolIndex);

        GameObject alien = TheGamePoolManager.GetObjectFromPool(PoolIndex, false);
        alien.transform.position = pos;
        alien.SetActive(true) ;

        NumberOfMonstersInArea += 1;
    }
}
