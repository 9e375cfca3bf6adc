/*
 * Keeps one high score per area in encrypted prefs, under the area name, an underscore and
 * ScoreKey, such as "Area3_" followed by that constant. Creating a group stores 0 under any
 * missing key and caches the stored value in HighestScore.
 */
using UnityEngine;
using EncryptedPlayerPrefs; 
using System;

public class ScoreGroup
{
  
    const string ScoreKey = "ElteTix1";
    public AreaCode area;
    public int HighestScore;
    public ScoreGroup(AreaCode _area)
    {
        area = _area;
        string KeyMade = area.ToString() + "_" + ScoreKey;
        if (!PlayerPrefs.HasKey(KeyMade))
        {
            Prefs.SetInt(KeyMade, 0);
            PlayerPrefs.Save();
        }
        HighestScore = GetScore();
    }
    /// <summary>
    /// Writes the score and returns true only when Score beats the stored value or the stored value
    /// can't be read. An equal score returns false.
    /// </summary>
    public bool SaveIfHighScore(int Score)
    {
        string KeyMade = area.ToString() + "_" + ScoreKey;
        int StoredScore;
        if (Prefs.GetInt(KeyMade, out StoredScore))
        {
            if (StoredScore < Score)
            {
                HighestScore = Score;
                Prefs.SetInt(KeyMade, Score);
                PlayerPrefs.Save();
                return true;
            }
        }
        else
        {
            HighestScore = Score;
            Prefs.SetInt(KeyMade, Score);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }
    public int GetScore()
    {
        string KeyMade = area.ToString() + "_" + ScoreKey;
        int StoredScore;
        if (Prefs.GetInt(KeyMade, out StoredScore))
        {
            return StoredScore;
        }
        return 0;
    }
    public static int GetTotalScore()
    {

        int Total = 0;
        // The names Area1 to Area7 are parsed by name, so the enum's values 0 to 6 don't matter
        // here. Each new ScoreGroup also stores 0 under any missing key.
        for (int i = 1; i <= 7; i++)
        {
            string Code = "Area" + i;
            AreaCode actualCode = (AreaCode)Enum.Parse(typeof(AreaCode), Code);
            ScoreGroup AreaScore = new ScoreGroup(actualCode);
            Total += AreaScore.HighestScore;
        }
        return Total;
    }

    public enum AreaCode
    {
        Area1 = 0,
        Area2 = 1,
        Area3 = 2,
        Area4 = 3,
        Area5 = 4,
        Area6 = 5,
        Area7 = 6

    }


}
