/*
 * Advances the intro to the next scene TimeDelay seconds after each enable.
 */
using UnityEngine;

public class Scene1 : MonoBehaviour
{
    public float TimeDelay = 3f;

    void OnEnable()
    {
        Invoke("SwitchScene", TimeDelay);
    }


    void SwitchScene()
    {
        MainStoryPlayController.SwitchScene();
    }
}
