using UnityEngine;

public class Receiver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Listeners get true on becoming visible and false on becoming invisible.
    /// </summary>
    public delegate void VisibilityCode(bool isVisible);
    public event VisibilityCode reciverVisible;
    void OnBecameVisible()
    {
        // The event is null until something subscribes, so it is only raised when a listener
        // exists.
        if (reciverVisible != null)
            reciverVisible(true);

    }
    void OnBecameInvisible()
    {
        if (reciverVisible != null)
            reciverVisible(false);
    }
    


}
