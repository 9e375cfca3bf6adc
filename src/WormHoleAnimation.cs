/*
 * Scrolls the shared material's texture offset along y by one unit per second.
 */
using UnityEngine;

public class WormHoleAnimation : MonoBehaviour {
    Material sharedMat;
    Vector2 Offset;
	void Start () {
        sharedMat = renderer.sharedMaterial; 
	}
	
	void Update () {
        Offset.y += Time.deltaTime * 1f;
        sharedMat.mainTextureOffset = Offset;
	}
}
