/*
 * Scene-wide helper reached through Instance. It plays the button click sound, writes the
 * formatted coin balance into every TextMesh in AllCoinsText, and starts ads unless they were
 * removed. Its first text update waits 0.1 s so that Constants.Start has created coinsData.
 */
using UnityEngine;

public class CommonCoinsUpdater : MonoBehaviour
{
    public static CommonCoinsUpdater Instance;
    public TextMesh[] AllCoinsText;
    public AudioClip BtnClickSound;
    public void PlayBtnClickSound()
    {
        // Plays the clip at the world origin, not through any scene object's AudioSource.
        AudioSource.PlayClipAtPoint(BtnClickSound, Vector3.zero);
    }
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Invoke("UpdateCoinsText", 0.1f);
        StartCoroutine("AllocateIAd");
    }

    public void UpdateCoinsText()
    {
        string setText = Constants.Instance.coinsData.CoinsFormatted();
        for (int i = 0; i < AllCoinsText.Length; i++)
        {
            AllCoinsText[i].text = setText;
        }
    }
    System.Collections.IEnumerator AllocateIAd()
    {
        // Waits, as UpdateCoinsText does, until Constants.Start has made the weapon data.
        yield return new WaitForSeconds(0.1f);
        if (!Constants.Instance.weaponsData.isIAdRemoved)
        {
            AdvertisementHandler.ShowAds();
        }
    }
    /// <summary>
    /// Passes the request to WeaponsData.RemoveId, which stores the flag.
    /// </summary>
    public void RemoveID()
    {
        Constants.Instance.weaponsData.RemoveId();
    }
}
