/*
 * Runs the last intro scene: it sets a star skybox and the camera, shows the wormhole after 3 s,
 * then flies the camera in at 40 units per second. The monsters appear when the camera arrives,
 * and ten seconds later a new scene loads.
 */
using UnityEngine;

public class Scene3 : MonoBehaviour
{
    public Material StarSkyBox;

    float TimeToReachNear;
    public GameObject wormHole;

    Vector3 CameraNearTarget;

    bool doCameraNear = false;

    public GameObject MonsterGroup;

    public float TimeDelay = 10f;

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        RenderSettings.skybox = StarSkyBox;

        Camera.main.transform.position = new Vector3(-266.9481f, 147.1555f, -338.2451f);
        Camera.main.transform.eulerAngles = new Vector3(20.72983f, 78.43945f, -0.05892944f);
        //roughly 40 units per second is the speed of camera recession,
        // so time to reach near =  distance/40
        float distance = Vector3.Distance(new Vector3(-266.9481f, 147.1555f, -338.2451f), new Vector3(68.77206f, 5.284364f, -265.5377f));

        // The distance from start to target is about 371.6, so the fly-in takes about 9.3 seconds.
        TimeToReachNear = distance / 40f;
        Invoke("InitWormHole", 3f);
        Invoke("MakeCameraNear", 4f);
    }

    void InitWormHole()
    {
        wormHole.SetActive(true);
    }

    void MakeCameraNear()
    {
        CameraNearTarget = new Vector3(68.77206f, 5.284364f, -265.5377f);
        Camera.main.transform.eulerAngles = new Vector3(14.02628f, 85.66766f, -0.05221558f);
        doCameraNear = true;

        // The monsters appear at the moment the camera should reach the target.
        Invoke("DropMonster", TimeToReachNear);
    }
    void Update()
    {
        if (doCameraNear)
        {
            // MoveTowards stops at the target, so the camera halts there.
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, CameraNearTarget, Time.deltaTime * 40f);
        }
    }

    void DropMonster()
    {
        MonsterGroup.SetActive(true);
        Invoke("LoadGame", 10f);
    }

    void LoadGame()
    {
        // The flag in MainStoryPlayController picks the game scene over the main menu.
        if(MainStoryPlayController.toLoadMainScene)
        LoadingScreen.LoadLevel("MainGameScene");
        else 
            LoadingScreen.LoadLevel("MainMenuScreen");
    }
}
