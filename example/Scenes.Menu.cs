using UnityEngine;

public static partial class Scenes
{
    static void MainMenuScreen()
    {
    }
    static void LoadingScreen()
    {
    }
}
