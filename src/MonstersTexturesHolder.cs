/*
 * Publishes the five per-monster texture lists set on this component through static fields, so
 * other code can read them without a reference to this object.
 */
using UnityEngine;
using System.Collections.Generic;
public class MonstersTexturesHolder : MonoBehaviour {
    
    
   


    public List<Texture2D> Monster_1TextureList = new List<Texture2D>();
    public List<Texture2D> Monster_2TextureList = new List<Texture2D>();
	public List<Texture2D> Monster_3TextureList = new List<Texture2D>();
	public List<Texture2D> Monster_4TextureList = new List<Texture2D>();
	public List<Texture2D> Monster_5TextureList = new List<Texture2D>();


    public static List<Texture2D> static_Monster_1TextureList = new List<Texture2D>();
    public static List<Texture2D> static_Monster_2TextureList = new List<Texture2D>();
	public static List<Texture2D> static_Monster_3TextureList = new List<Texture2D>();
	public static List<Texture2D> static_Monster_4TextureList = new List<Texture2D>();
	public static List<Texture2D> static_Monster_5TextureList = new List<Texture2D>();

    
    
    
    // Use this for initialization
    void Start () 
    {
        // Clearing runs before reassignment, so it empties the lists held at that moment, not the
        // new ones.
        static_Monster_1TextureList.Clear() ;
        static_Monster_2TextureList.Clear();
		static_Monster_3TextureList.Clear();
		static_Monster_4TextureList.Clear();
		static_Monster_5TextureList.Clear();
		
		
        // Assignment shares the list objects rather than copying them, so edits through a static
        // field change this component's list too.
        static_Monster_1TextureList = Monster_1TextureList ;
        static_Monster_2TextureList = Monster_2TextureList;
		static_Monster_3TextureList = Monster_3TextureList;
		static_Monster_4TextureList = Monster_4TextureList;
		static_Monster_5TextureList = Monster_5TextureList;
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
