using UnityEngine;

/// <summary>
/// Has no members; it only adds an entry under the PrileTec component menu.
/// </summary>
[AddComponentMenu("PrileTec/Add Cube Collider Gizmo")]
public class WayPointColliderEditor : MonoBehaviour
{

}
