using UnityEngine;

public class MuzzelFlashReposition : MonoBehaviour {
	private Transform myTransform;		// Cached transform of this
	public SkinnedMeshRenderer skinMeshRenderer;
	void Start () {
		myTransform = transform;
	}

	void Update () {
		// Refresh the bounds of the SkinnedMeshRenderer and reposition to its center
		Bounds skinMeshBounds = skinMeshRenderer.bounds;
		Vector3 center = skinMeshBounds.center;
		myTransform.position = center;
		
		// Point the object to the point on its forward axis 10m ahead of its center
		Vector3 objFwd = center + myTransform.forward * 10;
		// Forward stays unchanged; LookAt only resets roll so the local up axis leans toward world
		// up.
		myTransform.LookAt (objFwd);
	}
}
