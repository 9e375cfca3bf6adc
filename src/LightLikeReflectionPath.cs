/*
 * Draws a reflecting beam on the object's LineRenderer. It starts at the object's position and
 * heads along StartDirection. Every delay seconds it casts one ray of up to 1000 units, adds the
 * hit point as a new vertex, and continues from there. It stops once a ray hits nothing.
 */
using UnityEngine;

public class LightLikeReflectionPath : MonoBehaviour
{
    LineRenderer lineRenderer;
    public float delay = 1f;
	/// <summary>
	/// Index of the next vertex; vertex 0 holds the start position.
	/// </summary>
	int Counter=1;	
	Vector3 Direction;
	Vector3 currentPoint;
	
	public Vector3 StartDirection=new Vector3(1f,0f,1f);
	
	
	void SetPoint(Vector3 point)
	{
		lineRenderer.SetVertexCount(Counter+1);
        lineRenderer.SetPosition(Counter, point);
        Counter++;
	}
	
	// Use this for initialization
	void Start () {
		 lineRenderer = GetComponent<LineRenderer>();
		 lineRenderer.SetVertexCount(1);
		 lineRenderer.SetPosition(0, transform.position);
		
		
		Direction=StartDirection;
		 currentPoint = transform.position;
		
		Invoke("Repeater",delay);
	}
	
	bool CheckProcess()
	{
		RaycastHit hit;
		if (Physics.Raycast(currentPoint,Direction,out hit,1000f))
		{			
			currentPoint=hit.point;
			// The next ray is the mirrored direction at the hit.
			Direction=Vector3.Reflect(Direction,hit.normal);
			SetPoint(currentPoint);
			return true;
		}
		return false;
	}
	
	void Repeater()
	{
		if (CheckProcess())
			Invoke("Repeater",delay);
		else
		{
			print("Ended..");
		}
	}
}
