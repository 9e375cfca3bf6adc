/*
 * Flies every probe forward at 100 units per second while the camera tracks the first one, then
 * advances the intro TimeOutLimit seconds after enable.
 */
using UnityEngine;

public class SpaceshipLeavingTheirPlanet : MonoBehaviour
{
    public Transform[] probes;

    public float TimeOutLimit = 10f;
	void Start ()
    {
   
	}
    void OnEnable()
    {
        Invoke("SwitchToNextScene", TimeOutLimit);
    }

	void Update ()
    {
        MoveSpaceShips();

    }

    void MoveSpaceShips()
    {
        foreach (Transform probe in probes)
        {
            probe.Translate(Vector3.forward * Time.deltaTime * 100f);
        }
        // At least one probe is needed.
        Camera.main.transform.LookAt(probes[0]);
    }

    void SwitchToNextScene()
    {
        MainStoryPlayController.SwitchScene();
    }

}
