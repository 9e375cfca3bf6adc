/*
 * Level selection screen with sound toggles, area buttons and shop links. Start waits 0.1 s so
 * that Constants.Start has built the coin and weapon data before the sound icons and area locks
 * are synced. Each tap is raycast from the main camera and handled by collider name. Area1 is
 * always open; any higher area starts the whole-level purchase until all levels are unlocked. The
 * purchase panels record the current screen in ShopScreenAndManager.PreviousScreenAndProperty so
 * AreYouSure can return here.
 */
using UnityEngine;
using System.Collections;

public class LevelScreen : MonoBehaviour
{
    public static LevelScreen Instance;
    public GameObject SoundOn, SoundOff, AreaLocks;
    void Awake() { Instance = this; }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        SoundOn.SetActive(Constants.Instance.isSoundOn);
        SoundOff.SetActive(!Constants.Instance.isSoundOn);
        RefreshLocks();
    }
    void OnEnable()
    {
        // Skipped while no Constants instance exists; Start does the same sync after its delay.
        if (Constants.Instance)
        {
            SoundOn.SetActive(Constants.Instance.isSoundOn);
            SoundOff.SetActive(!Constants.Instance.isSoundOn);
        }
    }
    public void RefreshLocks()
    {
        // RefreshLocks only hides the locks; it never turns them back on.
        if (Constants.Instance.weaponsData.isAllLevelUnlocked)
        {
            AreaLocks.SetActive(false);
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
            bool isHit = Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit, 100);

            if (isHit)
            {
                string ObjectHit = hit.collider.name;
                if (ObjectHit == "Back")
                {
                    CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.MainScreen]);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                }
                else if (ObjectHit == "Sound-on")
                {
                    // Both sound buttons toggle the same setting, then the two icons are switched
                    // to match the new value.
                    Constants.Instance.ToggleSound();
                    SoundOn.SetActive(Constants.Instance.isSoundOn);
                    SoundOff.SetActive(!Constants.Instance.isSoundOn);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                }
                else if (ObjectHit == "Sound-off")
                {
                    Constants.Instance.ToggleSound();
                    SoundOn.SetActive(Constants.Instance.isSoundOn);
                    SoundOff.SetActive(!Constants.Instance.isSoundOn);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                }
                else if (ObjectHit.Contains("Area"))
                {
                    // The character after the four letters of "Area" is the level, so "Area3"
                    // gives 3. Only one digit is read.
                    int LevelRequested = int.Parse(ObjectHit[4] + "");
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    // Every area after the first needs the all-levels purchase, priced at
                    // AreYouSure.costOfAllLevel.
                    if (LevelRequested > 1 && !Constants.Instance.weaponsData.isAllLevelUnlocked)
                    {
                        // With the default cost of 10000 and 8000 coins, 8000 - 10000 is below
                        // zero, so the not-enough-coins panel opens instead of the confirmation.
                        if (Constants.Instance.coinsData.TotalCoins - AreYouSure.costOfAllLevel < 0)
                        {
                            NotEnoughCoinsText.isLevel = true;
                            ShopScreenAndManager.Instance.NotEnoughCoins.SetActive(true);
                            ShopScreenAndManager.PreviousScreenAndProperty = CameraMovement.currentScreenAndProperty;
                            Camera.main.transform.position = new Vector3(-100, 0, -10);//far away from game
                        }
                        else
                        {
                            // currentlyBuying must be set before the dialog is turned on, because
                            // AreYouSure builds its prompt in OnEnable.
                            ShopScreenAndManager.currentlyBuying = ShopScreenAndManager.ProductType.Levels;
                            ShopScreenAndManager.Instance.AreYouSureObject.SetActive(true);
                            ShopScreenAndManager.PreviousScreenAndProperty = CameraMovement.currentScreenAndProperty;
                            Camera.main.transform.position = new Vector3(-100, 0, -10);//far away from game
                        }
                        return;
                    }
                    else
                    {
                        // Records the chosen area before moving to the player selection screen.
                        Constants.Instance.AreaLoaded = LevelRequested;
                        CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.PlayerSelectionScreen]);
                    }
                    
                }
                else if (ObjectHit == "Shop")
                {
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    // Saved so the shop can come back to this screen.
                    ShopScreenAndManager.PreviousScreenAndProperty = CameraMovement.currentScreenAndProperty;
                    CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.ShopScreen]);


                }
                else if (ObjectHit == "More")
                {
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    Constants.Instance.More();

                }
            }
        }
    }
}
