/*
 * Menu choices kept in static fields so they are shared across scenes. Start sets
 * isRedirectedFromMainScreen, which Constants.Awake reads, then disables this component so Update
 * stops running.
 */
using UnityEngine;

public class MenuScreenGUI : MonoBehaviour {
    public static bool isRedirectedFromMainScreen = false;
    public static int AreaToLoad = 7;
    public static float TextureIndex;
    public static MonsterAIParametersAndCommunication.PlayerType plrType = MonsterAIParametersAndCommunication.PlayerType.FEMALE;
    void Start()
    {
        isRedirectedFromMainScreen = true;
        enabled = false;
    }
#region Unused
    void Update()
    {
    }
#endregion
}
