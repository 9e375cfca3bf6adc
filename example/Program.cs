// The example host: Unity's part of the game. It builds the scenes, ticks frames and passes typed input on.
// Usage: dotnet run --project example -- [SCENE] [PREFS-FILE], then one command a line on standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "MainMenuScreen", args.Length > 1 ? args[1] : "game.prefs");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line)) break;
        }
        // As Unity does when the player quits.
        UnityEngine.PlayerPrefs.Save();
    }
}
