/*
 * When toScan is ticked and the object is selected, the gizmo pass rebuilds ColliderList with
 * every descendant that has a collider, then clears toScan so it runs once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetColliderList : MonoBehaviour {

	public bool toScan;

	public List<GameObject> ColliderList = new List<GameObject>();
	void Start () 
	{
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnDrawGizmosSelected()
	{
		if(toScan)
		{
			ColliderList.Clear();
			GetList(this.gameObject);
			toScan = false;
		}
	}
	
	/// <summary>
	/// Goes depth-first through the children in index order, adding each child before its own
	/// descendants; the root object itself is never checked.
	/// </summary>
	void GetList(GameObject Obj)
	{
		int Size = Obj.transform.GetChildCount();
		for(int i=0;i<Size;i++)
		{
			GameObject son = Obj.transform.GetChild(i).gameObject;
			
			if(son.collider)
			{
				ColliderList.Add(son);
			}
			
			GetList(son);
		}
	}
}
