/*
 * Stores the gun unlocks, the Graviton and TimeWrap counts, and the level, player and ad-removal
 * flags in encrypted prefs, and loads them all when constructed. Each flag is stored as a number
 * derived from its key and reads true only when that number equals the sum of the key's character
 * codes. Each count is stored as a string made of the key, an underscore and the number, and is
 * read back only when the prefix matches the key.
 */
using UnityEngine;
using EncryptedPlayerPrefs;

[System.Serializable]
public class WeaponsData
{
    /// <summary>
    /// Each value is also the price in coins, since Buy and AreYouSure cast it to int; PHOTON costs
    /// nothing.
    /// </summary>
    public enum WeaponTypeForMenu
    {
        PHOTON = 0,
        LASER = 4000,
        PHASER = 6000,
        BLACKRADION = 10000,
        GRAVITON=100,
        TIMEWRAP=125


    }

    const string PhotonGunKey = "ElteTixKey-11";
    const string LaserGunKey = "ElteTixKey-41";
    const string PhaserGunKey = "ElteTixKey-18";
    const string BlackRadionGunKey = "ElteTixKey-61";
    const string KeyLevels = "ElteTixKey-63476";
    const string GravitonAvailableKey = "ElteTixKey-78";
    const string TimeWrapAvailableKey = "ElteTixKey-79";
    const string RemoveIdKey = "ElteTixKey-687";
    const string PlayerLockedKey = "ElteTixKey-973485345";

    public bool isPhotonGunUnlocked; 
    public bool isLaserGunUnlocked;
    public bool isPhaserGunUnlocked;
    public bool isBlackRadionGunUnlocked;
    public bool isAllLevelUnlocked;
    public bool isIAdRemoved;
    public bool isAllPlayersUnlocked;
    public int GravitonAvailable;
    public int TimeWrapAvailable;

    public WeaponsData()
    {
        LoadAllData();
    }

    public bool canBuy(WeaponTypeForMenu wtype)
    {
        // Buying is allowed when the coins cover the price exactly or more, so 4000 coins can buy
        // LASER and 3999 cannot.
        if (Constants.Instance.coinsData.TotalCoins - ((int)wtype) < 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public void Buy(WeaponTypeForMenu wtype)
    {
        int Price = ((int)wtype);
        // The coins are deducted and saved before the item is recorded.
        Constants.Instance.coinsData.TotalCoins -= Price;
        Constants.Instance.coinsData.SaveCoinsData();

        string Key = WeaponsTypeToKey(wtype);
        // Graviton and TimeWrap are consumables whose counts grow by one per purchase; the other
        // keys are one-time gun unlocks.
        if (Key == TimeWrapAvailableKey)
        {
            TimeWrapAvailable++;
			SaveWeaponsData();
        }
        else if (Key == GravitonAvailableKey)
        {
            GravitonAvailable++;
			SaveWeaponsData();
        }
        else
        {
            // This stores the unlock but leaves the public flag unchanged; AreYouSure calls
            // LoadAllData afterwards to refresh it.
            BooleanPrefs(Key, true);
        }

    }
    string WeaponsTypeToKey(WeaponTypeForMenu wType)
    {
        if (wType == WeaponTypeForMenu.BLACKRADION)
        {
            return BlackRadionGunKey;
        }
        else if (wType == WeaponTypeForMenu.GRAVITON)
        {
            return GravitonAvailableKey;
        }
        else if (wType == WeaponTypeForMenu.LASER)
        {
            return LaserGunKey;

        }
        else if (wType == WeaponTypeForMenu.PHASER)
        {
            return PhaserGunKey;

        }
        else if (wType == WeaponTypeForMenu.PHOTON)
        {
            return PhotonGunKey;

        }
        else if (wType == WeaponTypeForMenu.TIMEWRAP)
        {
            return TimeWrapAvailableKey;
        }
        // Any value other than the six named ones maps to null.
        return null;



    }

    public void LoadAllData()
    {
        //This call will always be true
        BooleanPrefs(PhotonGunKey, true);
        // Each flag read below first stores the false value under its key if that key is missing.
        isPhotonGunUnlocked = BooleanPrefs(PhotonGunKey, false);
        isLaserGunUnlocked = BooleanPrefs(LaserGunKey, false);
        isPhaserGunUnlocked = BooleanPrefs(PhaserGunKey, false);
        isBlackRadionGunUnlocked = BooleanPrefs(BlackRadionGunKey, false);
        isAllLevelUnlocked = BooleanPrefs(KeyLevels, false);
        isAllPlayersUnlocked = BooleanPrefs(PlayerLockedKey, false);
        isIAdRemoved = BooleanPrefs(RemoveIdKey,false);
        // A missing count key is given 5, so a fresh install starts with 5 of each consumable.
        GravitonAvailable = ProtectedIntPrefs(GravitonAvailableKey, false, 0);
        TimeWrapAvailable = ProtectedIntPrefs(TimeWrapAvailableKey, false, 0);
    }

    public void SaveWeaponsData()
    {
        // Only the two counts are saved here; the flags are written at the moment they change.
        ProtectedIntPrefs(GravitonAvailableKey, true, GravitonAvailable);
        ProtectedIntPrefs(TimeWrapAvailableKey, true, TimeWrapAvailable);
    }
    public void RemoveId()
    {
        // Setting through BooleanPrefs writes the true value and returns true, so the field and
        // the stored value change together.
        isIAdRemoved = BooleanPrefs(RemoveIdKey, true);
    }
    public void UnlockAllLevels()
    {
        isAllLevelUnlocked = BooleanPrefs(KeyLevels, true);
    }
    public void UnlockAllPlayers()
    {
        isAllPlayersUnlocked = BooleanPrefs(PlayerLockedKey, true);
    }


    int GenerateDefaultValue(string key)
    {
        // Even character codes are multiplied by ten and odd ones by twenty, so key "ab" gives
        // 97×20 + 98×10 = 2920. Each term is at least ten times its code, so for a non-empty key
        // this never equals GenerateTrueValue.
        char[] ch = key.ToCharArray();
        int TotalValue = 0;
        for (int i = 0; i < ch.Length; i++)
        {
            int GeneratedValue = ch[i];
            if (GeneratedValue % 2 == 0)
            {
                TotalValue += GeneratedValue * 10;
            }
            else
            {
                TotalValue += GeneratedValue * 20;
            }

        }
        return TotalValue;
    }
    int GenerateTrueValue(string key)
    {
        char[] ch = key.ToCharArray();
        int TotalValue = 0;
        for (int i = 0; i < ch.Length; i++)
        {
            // For "ab" the sum is 97 + 98 = 195.
            TotalValue += ch[i];

        }
        return TotalValue;
    }

    bool BooleanPrefs(string key, bool setItTrue)
    {
        //If asked to set it true...ie set it...simply return true;
        int DefaultValue = GenerateDefaultValue(key);
        int TrueValue =GenerateTrueValue(key);


        if (setItTrue)
        {
            Prefs.SetInt(key, TrueValue);
            Prefs.Save();
            return true;
        }
        //Load On Start
        if (!PlayerPrefs.HasKey(key))
        {
            Prefs.SetInt(key, DefaultValue);
            Prefs.Save();
        }
        int Value;
        // A readable value counts as true only on an exact match. An unreadable value is reset to
        // the default and reads as false.
        if (Prefs.GetInt(key, out Value))
        {
            if (Value == TrueValue)
            {
                return true;
            }
        }
        else
        {
            Prefs.SetInt(key, DefaultValue);
            Prefs.Save();
        }
        return false;
    }

    int ProtectedIntPrefs(string key, bool setIt, int SetTo)
    {
        if (setIt)
        {
            // Stores, for example, "K_7" for key K and count 7; when writing, the method returns
            // 0, not the value.
            Prefs.SetString(key, key + "_" + SetTo);
            Prefs.Save();
            return 0;
        }
        //Load On Start
        if (!PlayerPrefs.HasKey(key))
        {
            Prefs.SetString(key, key + "_5");
            Prefs.Save();
        }
        string StringValue;
        if (Prefs.GetString(key, out StringValue))
        {
            // "K_7" splits into "K" and "7". A string with no underscore, a prefix other than the
            // key, or a non-number reads as 0. The keys above contain no underscore, so the whole
            // key stays in the first part.
            string[] Values = StringValue.Split(new char[] { '_' });
            if (Values.Length < 2)
            {
                return 0;
            }
            if (Values[0] == key)
            {
                int actualValue = 0;
                if (int.TryParse(Values[1], out actualValue))
                {
                    return actualValue;
                }
                return 0;
            }
        }
        else
        {
            // An unreadable value is overwritten with a count of zero.
            Prefs.SetString(key, key + "_0");
            Prefs.Save();
        }
        return 0;
    }


}
