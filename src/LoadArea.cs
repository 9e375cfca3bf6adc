using UnityEngine;
using System.Collections.Generic; // for generic support because arrays are not modifiable

public class LoadArea : MonoBehaviour

{
	public static LoadArea Instance;
	public GameObject[] AreaPrefabs;
	public int AreaIndexToLoad;
	public Vector3[] AreaPositions;
	public Transform EnergyField;
	public Transform SpaceShip;
	public GameObject map;
	public List<GameObject> ListOfDestructedBarrels  = new List<GameObject>();
	// Use this for initialization
	void Awake()
	{
		Instance = this;
	}
	/// <summary>
	/// With load false, map must already be set, or the reparenting below fails.
	/// </summary>
	void Spawn (bool load) 
	{
		Instance = this;
		if(MenuScreenGUI.isRedirectedFromMainScreen)
		{
			AreaIndexToLoad = Constants.Instance.AreaLoaded;
			print("Loading Area :: " + AreaIndexToLoad);
		}
		// fall back to the first area when the index is out of range
		if(AreaIndexToLoad<1||AreaIndexToLoad>7)
			AreaIndexToLoad = 1;
		if(load)
		{
			// Area numbers start at 1, so area 3 uses element 2, and both arrays need seven
			// entries.
			GameObject MapToLoad = AreaPrefabs[AreaIndexToLoad-1];
			map = Instantiate(MapToLoad,AreaPositions[AreaIndexToLoad-1],MapToLoad.transform.rotation) as GameObject;
			map.transform.parent = transform;
		}
		
		EnergyField.transform.parent = map.transform;
		EnergyField.transform.localPosition = Vector3.zero;
		EnergyField.transform.localScale = Vector3.one;
		
		SpaceShip.transform.parent = map.transform;
		SpaceShip.transform.localPosition = Vector3.zero;
		// keep the ship at a fixed height above the map
		
		Vector3 newShipPos = SpaceShip.transform.position;
		newShipPos.y = 25;
		SpaceShip.transform.position = newShipPos;
		
		// Detached first so the ship does not end up in the static batch built below.
		SpaceShip.transform.parent = null;
		// Needs an object tagged Player, which is moved to the map origin.
		GameObject Player =  GameObject.FindGameObjectWithTag("Player");
		Player.transform.position = map.transform.position;
		StaticBatchingUtility.Combine(this.gameObject);
		
		// because it SHOULD NOT be combined
		SpaceShip.transform.parent = map.transform;
		
		SpaceShip.SendMessage("ForceStart");
		EnableAllDestructedBarrels();
	}
	
	/// <summary>
	/// Reactivates the barrels recorded as destroyed, then clears the list so each is restored
	/// once.
	/// </summary>
	private void EnableAllDestructedBarrels()
	{
		foreach(GameObject obj in ListOfDestructedBarrels)
		{
			obj.SetActive(true);
		}
		ListOfDestructedBarrels.Clear();
	}
}
