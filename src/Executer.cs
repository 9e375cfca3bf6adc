/*
 * At start, finds a Receiver in the scene and subscribes to its visibility event. It then logs
 * whether the linked object became visible or invisible.
 */
using UnityEngine;

public class Executer : MonoBehaviour {

	void Start () {
       
        reci = FindObjectOfType(typeof(Receiver)) as Receiver;
        reci.reciverVisible += new Receiver.VisibilityCode(MyExecution);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void MyExecution(bool visible)
    {
        string output = "visible.";
        
        if(!visible)
        {
            output = "invisible.";
        }
        EditorLogger.Log("Called from " + name + ".The linker is " + output);

    }
    public Receiver reci;
}
