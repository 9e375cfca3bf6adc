/*
 * Main menu. After a 0.5 s delay it keeps the device screen awake and syncs the sound icons with
 * Constants. Each tap is raycast from the main camera and routed by collider name to the sound
 * toggle, the shop, the store link, the story scene, help, or the level screen.
 */
using UnityEngine;
using System.Collections;

public class MainScreen : MonoBehaviour
{
    public GameObject SoundOn, SoundOff;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
            // Nothing in this class resets the sleep timeout, so the screen stays awake after
            // leaving this menu.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            SoundOn.SetActive(Constants.Instance.isSoundOn);
        SoundOff.SetActive(!Constants.Instance.isSoundOn);
    }
    void OnEnable()
    {
        // Only resyncs once a Constants instance exists; Start does the first sync after its
        // delay.
        if (Constants.Instance)
        {
            SoundOn.SetActive(Constants.Instance.isSoundOn);
            SoundOff.SetActive(!Constants.Instance.isSoundOn);
        }
    }
    void Update()
    {
        ProcessInput();
    }
    void ProcessInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 pos = Input.mousePosition;

            RaycastHit hit;
            // The ray only reaches colliders within 100 units of the main camera.
            bool isHit = Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit, 100);

            if (isHit)
            {
                string ObjectHit = hit.collider.name;
                if (ObjectHit == "Sound-off")
                {
                    // Both sound buttons call the same toggle, then show the icon that matches the
                    // new setting.
                    Constants.Instance.ToggleSound();
                    SoundOn.SetActive(Constants.Instance.isSoundOn);
                    SoundOff.SetActive(!Constants.Instance.isSoundOn);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                }
                else if (ObjectHit == "Sound-on")
                {
                    Constants.Instance.ToggleSound();
                    SoundOn.SetActive(Constants.Instance.isSoundOn);
                    SoundOff.SetActive(!Constants.Instance.isSoundOn);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();

                }
                else if (ObjectHit == "Shop")
                {
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    // Records which screen the shop was opened from, so the shop can return here.
                    ShopScreenAndManager.PreviousScreenAndProperty = CameraMovement.currentScreenAndProperty;
                    CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.ShopScreen]);


                }
                else if (ObjectHit == "More")
                {
                    Constants.Instance.More();
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();

                }
                else if (ObjectHit == "GameCenter")
                {
                }
                else if (ObjectHit == "Story")
                {
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    MainStoryPlayController.toLoadMainScene = false;
                    LoadingScreen.LoadLevel("StoryLine");
                }
                else if (ObjectHit == "Help")
                {

                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.HelpScreen]);
                    

                }
                else
                {
                    // A hit on any collider not named above opens the level screen.
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.LevelScreen]);
                }
            }
        }
    }
    void DelayGameGameCenter()
    {
    }

}
