/*
 * Plays a short blast effect: on each enable every listed child is put back at its stored local
 * position, each frame it moves along its own direction, and after one second the object goes back
 * to the alien-blast pool.
 */
using UnityEngine;

[System.Serializable]
public class ChildObjectsAndProperties
{
	public Transform child ;
	public Vector3 idealPosition;
	public Vector3 Direction;
	
	public void Reset()
	{
		child.localPosition = idealPosition;
	}
	
	
	public void Move(float speed)
	{
		child.Translate(Direction * speed);
	}

}

public class AlienBlastScripted : MonoBehaviour
{
	

	public ChildObjectsAndProperties [] AllChilds ;
	
	
	void ResetAllChild () 
	{
		foreach(ChildObjectsAndProperties ChildAndProp in AllChilds)
		{
			ChildAndProp.Reset() ;
		}
	}
	


	void OnEnable()
	{
		ResetAllChild();
		
		Invoke("DestroySelf",1f);
	}
	void OnDisable()
    {
        // Dropping the pending return here means each enable starts its own fresh one-second
        // countdown.
        CancelInvoke();
    }
    void DestroySelf()
    {
        TheGamePoolManager.PutObjectInPool((int)TheGamePoolManager.PoolPropertyIndex.ALIENBLAST, this.gameObject);
    }
	
	void Update () 
	{
		foreach(ChildObjectsAndProperties ChildAndProp in AllChilds)
		{
			ChildAndProp.Move(Time.deltaTime * 10f) ;
		}
	}
	
	
}
