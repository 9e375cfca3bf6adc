/*
 * Persistent holder of shared game state: coins, weapon data, the selected area and the sound
 * setting. Awake keeps it across scene loads. Start creates the data objects, which is why other
 * screens wait before they read them.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

    public static Constants Instance;
    public Coins coinsData;
    public WeaponsData weaponsData;

    public GameObject FullMap;
    public int AreaLoaded;
    public bool isSoundOn=true;
    public void ToggleSound()
    {
        isSoundOn = !isSoundOn;
        // Muting sets the global listener volume to zero; individual sources are not stopped.
        AudioListener.volume = isSoundOn ? 1 : 0;
    }
    public void DestroyMapDelay()
    {
        Invoke("DestroyMap", .1f);
    }
    public void DestroyMap()
    {
        DestroyImmediate(FullMap);
    }
    void Awake()
    {
        // This object becomes Instance and survives scene loads when no instance exists yet or
        // MenuScreenGUI has not set its redirect flag. Otherwise Instance keeps pointing at the
        // earlier object.
        if (!Instance || !MenuScreenGUI.isRedirectedFromMainScreen)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        coinsData = new Coins();
        weaponsData = new WeaponsData();

    }

    public void More()
    {
        Application.OpenURL("market://search?q=eltetix");
    }

}
