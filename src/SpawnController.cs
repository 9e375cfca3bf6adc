/*
 * Shows the preloader, builds or respawns the map after 0.1 s, and after 3 s removes the
 * preloader, unloads unused assets and shows the power GUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour
{
    public GameObject MapBasePrefab;
    public GameObject PreLoader;
    void Awake()
    {
    }

    IEnumerator Start()
    {
        PreLoader.SetActive(true);
        Invoke("DisableLoader", 3f);
        yield return new WaitForSeconds(0.1f);
        CreateMap();
        AdvertisementHandler.ShowAds();
    }

    void DisableLoader()
    {
        Destroy(PreLoader);
        Resources.UnloadUnusedAssets();
        UniversalLinker.Instance.ShowHidePowerNumberGUI(true);
    }

    void CreateMap()
    {
        // The map is instantiated once and kept across scene loads; later loads only send Spawn
        // again, with false instead of true.
        if (!Constants.Instance.FullMap)
        {
            GameObject lastCreatedMap = Instantiate(MapBasePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // Appending the current time gives each created map a distinct name.
            lastCreatedMap.name = "Full-Map" + System.DateTime.Now.ToString();
            Constants.Instance.FullMap = lastCreatedMap;

            Constants.Instance.FullMap.SendMessage("Spawn", true, SendMessageOptions.RequireReceiver);

            DontDestroyOnLoad(Constants.Instance.FullMap);
        }
        else
        {
            Constants.Instance.FullMap.SendMessage("Spawn", false, SendMessageOptions.RequireReceiver);
        }
    }
}
