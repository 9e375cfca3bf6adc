/*
 * Confirmation dialog for a shop purchase. Each time it is enabled it rebuilds its prompt from
 * ShopScreenAndManager.currentlyBuying, so callers must set that field, and weaponBuying for
 * weapons, before activating it, as LevelScreen does. Taps are raycast against colliders and
 * handled by collider name. "Cancel" only returns the camera to
 * ShopScreenAndManager.PreviousScreenAndProperty. "Okay" applies the purchase through Constants'
 * coin and weapon data, refreshes the screen that owns the product, returns the camera the same
 * way and hides the dialog.
 */
using UnityEngine;

public class AreYouSure : MonoBehaviour
{   
    /// <summary>
    /// These prices are static so other screens can read them; LevelScreen compares the player's
    /// coins against costOfAllLevel before it opens this dialog.
    /// </summary>
    public static int costOfAllLevel = 10000;
    public static int costOfAllplayers = 20000;
    public TextMesh messageText;
    string actualMessage = "Are You sure you want\nto unlock";
    public static WeaponsData.WeaponTypeForMenu weaponBuying;

    void OnEnable()
    {
        // Starting again from actualMessage on every enable keeps text from earlier openings from
        // piling up.
        messageText.text = actualMessage;
        if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Weapons)
        {
            string message = " ";

            message += weaponBuying.ToString() + " Gun\n";

            // The enum value doubles as the price, so LASER gives "Are You sure you want\nto
            // unlock LASER Gun\nfor 4000 coins ?".
            message += "for " + (int)weaponBuying + " coins";
            messageText.text += message;
        }
        else if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Levels)
        {
            messageText.text += " All levels\nfor " + costOfAllLevel + " coins";

        }
        else if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Characters)
        {
            messageText.text += " All players\nfor " + costOfAllplayers + " coins";

        }
        messageText.text += " ?";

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
            // Only colliders within 100 units of the main camera along the tap ray are hit.
            bool isHit = Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit, 100);

            if (isHit)
            {
                string ObjectHit = hit.collider.name;
                if (ObjectHit == "Cancel")
                {
                    CameraMovement.Instance.SetTargetScreen(ShopScreenAndManager.PreviousScreenAndProperty);
                    gameObject.SetActive(false);
                    CommonCoinsUpdater.Instance.PlayBtnClickSound();

                }
                else if (ObjectHit == "Okay")
                {

                    CommonCoinsUpdater.Instance.PlayBtnClickSound();
                    if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Weapons)
                    {                        

                        // Buy deducts and saves the coins itself. Reloading afterwards copies the
                        // new unlock into the public flags before the weapon screen redraws.
                        Constants.Instance.weaponsData.Buy(weaponBuying);
                        Constants.Instance.weaponsData.SaveWeaponsData();
                        Constants.Instance.weaponsData.LoadAllData();
                        WeaponSelectionScreen.Instance.SetWeapon();
                    }
                    else if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Levels)
                    {
                        Constants.Instance.weaponsData.UnlockAllLevels();
                        // Unlike weapons, the bundle purchases deduct and save their coins here,
                        // after the unlock is stored.
                        Constants.Instance.coinsData.TotalCoins -= costOfAllLevel;
                        Constants.Instance.coinsData.SaveCoinsData();
                        LevelScreen.Instance.RefreshLocks();
                    }
                    else if (ShopScreenAndManager.currentlyBuying == ShopScreenAndManager.ProductType.Characters)
                    {
                        Constants.Instance.weaponsData.UnlockAllPlayers();
                        Constants.Instance.coinsData.TotalCoins -= costOfAllplayers;
                        Constants.Instance.coinsData.SaveCoinsData();
                        PlayerSelectionScreen.Instance.SetPlayer();
                        PlayerSelectionScreen.Instance.RemoveLock();
                        print("Constants.Instance.weaponsData.isAllPlayersUnlocked :" + Constants.Instance.weaponsData.isAllPlayersUnlocked);
                    }
                    // Returns the camera to the screen that was recorded when the dialog was
                    // opened.
                    CameraMovement.Instance.SetTargetScreen(ShopScreenAndManager.PreviousScreenAndProperty);
                    gameObject.SetActive(false);
                    CommonCoinsUpdater.Instance.UpdateCoinsText();


                }
            }
        }
    }

}
