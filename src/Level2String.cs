/*
 * Rebuilds a level at start-up from a text string. Every scene object that carries a
 * LevelObjectData is indexed by its ID. Each line of LevelData is then parsed by ObjectData and
 * turned into a clone of the indexed object, with the saved transform and lightmap settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level2String : MonoBehaviour {
	
	
	public string LevelData;
	
	
	
	
	public Dictionary<string, GameObject> ObjectIdToGameObjectDictionary = new Dictionary<string, GameObject>();

	
	void Start()
	{
		
		ObjectIdToGameObjectDictionary.Clear();
		LevelObjectData[] objectDataArray = FindObjectsOfType(typeof(LevelObjectData)) as LevelObjectData[];
		foreach(LevelObjectData objectData in objectDataArray)
		{
			// Add throws if two scene objects share the same ID.
			ObjectIdToGameObjectDictionary.Add(objectData.ID, objectData.gameObject);
		}
		
		
		string[] lines = LevelData.Split('\n');

		foreach(string line in lines)
		{
		
			// An empty line returns from Start, so nothing after the first blank line is built,
			// including the empty line a trailing newline leaves.
			if (line==string.Empty)
				return;
			ObjectData objDt=new ObjectData(line);
			
			// An ID with no matching scene object makes the indexer throw KeyNotFoundException.
			GameObject obj = Instantiate(ObjectIdToGameObjectDictionary[objDt.ID]) as GameObject;
			obj.transform.position=objDt.Position;
			obj.transform.eulerAngles=objDt.Eulers;
			obj.transform.localScale=objDt.Scale;
		
			if (objDt.LightMapIndex!=-1)
			{
				obj.renderer.lightmapIndex=objDt.LightMapIndex;
				obj.renderer.lightmapTilingOffset=objDt.LightMapOffset;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void LevelDataToObjectAndArrangement(string lvlDt)
	{
		string[] individualLayerData=lvlDt.Split('$');
		
		
	}
	
	
}
