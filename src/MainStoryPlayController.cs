/*
 * Drives the intro sequence: it places the main camera, activates the first scene object after
 * three seconds, and lets scene scripts advance one scene at a time through the static
 * SwitchScene.
 */
using UnityEngine;

public class MainStoryPlayController : MonoBehaviour
{
    public GameObject[] _SceneSeries;

    static public GameObject[] SceneSeries = null;

    public static int IndexOfScene = 0;

    public Vector3 FirstSceneCameraPosition;
    public Vector3 FirstSceneCameraEulers;

    public static bool toLoadMainScene;

    void Start()
    {
        IndexOfScene = 0;
        // The array is copied into a static so that the static SwitchScene, which scene scripts
        // call, can reach it.
        SceneSeries = _SceneSeries;
        Camera.main.transform.eulerAngles = FirstSceneCameraEulers;
        Camera.main.transform.position = FirstSceneCameraPosition;
        Invoke("InitFirstScene", 3f);

    }

    void InitFirstScene()
    {
        SceneSeries[0].SetActive(true);
    }

    public static void SwitchScene()
    {
        SceneSeries[IndexOfScene].SetActive(false);
        IndexOfScene++;
        SceneSeries[IndexOfScene].SetActive(true);
    }
}
