/*
 * Parses one '$'-separated level line, in the layout
 * LevelObjectData.GenerateLevelDataForCurrentObject writes, into ID, position, rotation, scale and
 * lightmap settings.
 */
using UnityEngine;

public class ObjectData {

	public Vector3 Position;
	public Vector3 Eulers;
	public Vector3 Scale;
	
	public string ID;
	
	public int LightMapIndex;
	public Vector4 LightMapOffset;
	
	public ObjectData(string dt)
	{
		// Fewer than six fields throw IndexOutOfRangeException.
		string[] data=dt.Split('$');
		ID=data[0];
		Position=LevelObjectData.StringToVector3(data[1]);
		Eulers=LevelObjectData.StringToVector3(data[2]);
		Scale=LevelObjectData.StringToVector3(data[3]);
		
		LightMapIndex=int.Parse(data[4]);
		LightMapOffset=LevelObjectData.StringToVector4(data[5]);
	}
	
	

}
