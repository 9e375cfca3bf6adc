/*
 * Marks a scene object as a level piece and writes its world transform and lightmap settings as
 * one line with fields split by '$'. Level2String and ObjectData read such lines back with the
 * static vector parsers below, so writer and reader must keep the same field order and separators.
 */
using UnityEngine;
using System.Globalization;

[AddComponentMenu("Level Tools/Level 2 String/Add LevelObjectData")]
public class LevelObjectData : MonoBehaviour
{
	
	public string ID;

	
	

	public Vector3 Position;
	public Vector3 Eulers;
	public Vector3 Scale;
	
	
	public Vector4 LightMapOffset;
	/// <summary>
	/// A value of -1 means no lightmap data, and Level2String then skips the lightmap settings.
	/// </summary>
	public int LightMapIndex=-1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public static string Vector3ToString(Vector3 v)
	{
		// Example: (1.5, 2, 0) becomes "1.5,2,0". The parser splits on ',', so floats are
		// written with '.' as the decimal mark, whatever the device's culture.
		return string.Format(CultureInfo.InvariantCulture,"{0},{1},{2}",v.x,v.y,v.z);
	
	}
	
	public static Vector3 StringToVector3(string strV)
	{
		// Expects at least three comma-separated invariant-culture floats; fewer throw
		// IndexOutOfRangeException, and extra ones are ignored.
		string[] dt=strV.Split(',');
		
		float x=float.Parse(dt[0],CultureInfo.InvariantCulture);
		float y=float.Parse(dt[1],CultureInfo.InvariantCulture);
		float z=float.Parse(dt[2],CultureInfo.InvariantCulture);
		
		return new Vector3(x,y,z);
	}
	
	
	public static string Vector4ToString(Vector4 v)
	{
		return string.Format(CultureInfo.InvariantCulture,"{0},{1},{2},{3}",v.x,v.y,v.z,v.w);
	
	}
	
	public static Vector4 StringToVector4(string strV)
	{
		string[] dt=strV.Split(',');
		
		float x=float.Parse(dt[0],CultureInfo.InvariantCulture);
		float y=float.Parse(dt[1],CultureInfo.InvariantCulture);
		float z=float.Parse(dt[2],CultureInfo.InvariantCulture);
		float w=float.Parse(dt[3],CultureInfo.InvariantCulture);
		
		return new Vector4(x,y,z,w);
	}
	
	/// <summary>
	/// Example output: "Crate$1.5,2,0$0,90,0$1,1,1$-1$0,0,0,0", six fields in the order ObjectData
	/// reads them; the ID must not contain '$' or a newline, since those split fields and lines.
	/// </summary>
	public string GenerateLevelDataForCurrentObject()
	{
		Position=transform.position;
		Eulers=transform.eulerAngles;
		// lossyScale is the world scale, and Level2String assigns it to the clone's localScale.
		Scale=transform.lossyScale;
		
		if (renderer)
		{
			LightMapIndex=renderer.lightmapIndex;
			LightMapOffset=renderer.lightmapTilingOffset;
		}
		else
		{
			// Without a renderer, LightMapOffset keeps its earlier value, but the loader ignores
			// it because the index is -1.
			LightMapIndex=-1;
		}
		
		string line=ID+"$"+Vector3ToString(Position)+"$"+Vector3ToString(Eulers)+"$"+Vector3ToString(Scale)+"$"+LightMapIndex+"$"+Vector4ToString(LightMapOffset);
		
		return line;
	}
}
