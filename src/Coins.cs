/*
 * Keeps the player's coin balance in encrypted prefs under one key and seeds 2000 coins the first
 * time it runs. AddCoins only changes the in-memory TotalCoins, so callers must call SaveCoinsData
 * to store the new balance.
 */
using UnityEngine;
using EncryptedPlayerPrefs;

public class Coins
{
    const string CoinsKey = "ElteTix2";
    public int TotalCoins;
    public Coins()
    {
        if (!PlayerPrefs.HasKey(CoinsKey))
        {
            Prefs.SetInt(CoinsKey, 2000);
            PlayerPrefs.Save();
        }
        LoadPreviousCoins();
    }
    void LoadPreviousCoins()
    {

        // If the stored value can't be read, the balance is reset to 2000 and written back.
        if (!Prefs.GetInt(CoinsKey, out TotalCoins))
        {
            TotalCoins = 2000;
            SaveCoinsData();
        }

    }
    public void AddCoins(int _coins)
    {
        TotalCoins += _coins;

    }
    public void SaveCoinsData()
    {
        Prefs.SetInt(CoinsKey, TotalCoins);
        Prefs.Save();
    }
    public string CoinsFormatted()
    {
        string TextToReturn = string.Empty;
        if (TotalCoins > 1000000)
        {
            float Millions = (TotalCoins / 1000000f);
            // Above one million the text is cut to whole millions, so 2,500,000 shows "2 m +".
            // Exactly 1,000,000 still prints in full.
            TextToReturn = ((int)Millions) + " m +";
        }
        else
        {
          TextToReturn =  TotalCoins  +string.Empty;
        }
        return TextToReturn;
    }
}
