using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one list of idle copies per prefab index; Update adds one copy of every prefab per frame.
/// </summary>
public class TheGamePoolManager : MonoBehaviour {
	//THIS LIST CONTAINS THE POOLS
	static List<GameObject> [] Pool;
	//Properyty to set the size of the pool at start
	int Count;
	//Objects Int and prefab
	public  int NumberOfInstanceAtStart = 5;
	/// <summary>
	/// Position in this list is the pool index, so it must follow PoolPropertyIndex order.
	/// </summary>
	public  List <GameObject> TheObjectPrefabs = new List<GameObject>();
	//THIS LIST IS NEEDED TO STORE THE PREFABS IN THIS TABLE AND USE IT LATER IF NEW INSTANCES ARE CREATED "THIS IS IMPORTANT."
	static List<GameObject> StaticPrefabs = new List <GameObject> ();
	//ENUM PROPS OF POOL RESSOURCES
	//THIS ENUM MAY BE USEFUL, BUT NOT MANDATORY
	public enum PoolPropertyIndex {
		  BULLETHOLE = 0
		, BARRELDEBRISPARTICLES   //1	
		, BULLETHITPARTICLE       //2
		, BLOODSPRAYGREEN         //3
		, ROCKDEBRISPARTICLES     //4
		, CARTOONFIGHT            //5
		, MONSTERBULLET           //6 // 1 BEFORE THE MonsterTypes
		, MONSTERDEADBURST        //7 // 2 FIRST IMPOT MONSTER
		, ALIEN_03                //8
		, ALIEN_04                //9
		, ALIEN_05                //10
		, ALIEN_06                //11
		, ALIEN_07                //12
		, ALIEN_08                //13
		, ALIEN_09                //14
		, FLOODTELEPORTPARTICLE   //15
		/*ADD MORE -  EFFECTS OR MONSTER */
		, ALIENBLAST              //ALIEN'S BLAST //16
		, COINS 				  //17
		, MEDIC					 //18
		, PICKUP				//19
	}
	

	// Use this for initialization
	void Start () {
		//Cleares the List if it had so
		StaticPrefabs.Clear();
		//Sets it new for use
		StaticPrefabs = TheObjectPrefabs;
		//Put the list in the right size
		Pool = new List<GameObject>[StaticPrefabs.Count];
		//Instantiate each object in list
		for(int i = 0 ; i < Pool.Length ; i++){			 
			 Pool[i] = new List<GameObject>();
		}
		Count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Count counts rounds: with 5 at start and 20 prefabs, 100 copies are made over 5 frames.
		if(Count < NumberOfInstanceAtStart){
		
		for(int i = 0 ; i < Pool.Length; i++){
		
			GameObject g = Instantiate( StaticPrefabs[i] ) as GameObject;
			//YOU MUST RENAME THE NAME OR THE INSTANCE IS NOT FIND IN POOL.
			g.name = StaticPrefabs[i].name;
			//AUTO ADD PROP FOR ENEMIES AND EFFECTS AND OTHERS
			g.AddComponent<ObjectProperties>().ListIndex = (PoolPropertyIndex)i;
			//THE MAIN INSTANCE IS DECTIVE <REQUIRED>
			g.SetActive( false );
			//ADD THIS GAMEOBJECT TO LIST
			Pool[i].Add( g );
		}
			Count++;
		}else{
		// This only ends the warm-up; the static pools stay usable.
		this.enabled = false;
		}
	}
		
	public static GameObject GetObjectFromPool( int ListIndex , bool active){
		if(Pool[ListIndex].Count > 0){
			
			GameObject g = Pool[ListIndex][0];
			//ALSO NOT THE ACTIVE IS SET BY RETURN OR AWAKE											
			g.SetActive( active );			
			// A taken copy leaves the list until it is handed back.
			Pool[ListIndex].RemoveAt(0);
			return g;			
		}else{
			//CREATE NEW INSTANCE
			//THIS LIST IS NEEDED TO STORE THE PREFABS IN THIS TABLE AND USE IT AFTER NEW INSTANCES ARE CREATED "THIS IS IMPORTANT."
			GameObject g = Instantiate( StaticPrefabs[ListIndex] ) as GameObject;
			//YOU MUST RENAME THE NAME OR THE INSTANCE IS NOT FIND IN POOL.
			g.name = StaticPrefabs[ListIndex].name;
			//AUTO ADD PROP FOR ENEMIES AND EFFECTS AND OTHERS
			g.AddComponent<ObjectProperties>().ListIndex = (PoolPropertyIndex)ListIndex;
			// A fresh copy is not listed; it joins the pool only when handed back.
			g.SetActive( active );		
			return g;
		}
	}
	
	/// <summary>
	/// Hand each copy back once; the same object put twice is listed twice.
	/// </summary>
	public static void PutObjectInPool( int ListIndex , GameObject g ){
			g.SetActive( false );
			//ADD THIS GAMEOBJECT TO LIST
			Pool[ListIndex].Add( g );
	}
	
	/// <summary>
	/// Needs the ObjectProperties this pool adds to every copy it makes.
	/// </summary>
	public static void PutObjectInPool( GameObject g ){
			g.SetActive( false );
			//ADD THIS GAMEOBJECT TO LIST
			Pool[(int)g.GetComponent<ObjectProperties>().ListIndex].Add( g );
	}

	public static int MonsterTypeToGamePoolIndex( int monsterType ){
		// Type 1 maps to 6 (MONSTERBULLET), type 3 to 8 (ALIEN_03).
		return monsterType + (int)PoolPropertyIndex.CARTOONFIGHT;
	}

}
