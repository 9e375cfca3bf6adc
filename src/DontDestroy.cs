/*
 * Tests an object that survives scene reloads. Because the static Created flag stays set, only the
 * first Start creates a cube at (0,1,0) and keeps it across loads. Pressing L reloads the scene,
 * and each later Start moves that same cube to the origin.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public static GameObject GreatObject;
    public static bool Created;
    void Start()
    {
        print(GreatObject);
        if (!Created)
        {
            Created = true;

            GreatObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GreatObject.transform.position = Vector3.zero + Vector3.up;
            DontDestroyOnLoad(GreatObject);
            print("New Object Created..");
        }
        else
        {
            print("Old Object Loaded..");
            GreatObject.transform.position = Vector3.zero; 
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            Application.LoadLevel("DontDestroy");
        }
    }


}
