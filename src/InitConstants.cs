/*
 * Creates the Constants prefab only once. The static reference stops later scene loads from
 * creating another copy.
 */
using UnityEngine;

public class InitConstants : MonoBehaviour {
    public GameObject ConstantsPrefab;
    public static GameObject currentConstants;
	void Start () {
        if (!currentConstants)
        {
            currentConstants =  Instantiate(ConstantsPrefab) as GameObject;
            currentConstants.name = ConstantsPrefab.name;
        }
	}
}
