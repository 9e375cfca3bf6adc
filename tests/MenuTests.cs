// The menu's jobs, the loading screen, and the rules of Coins and WeaponsData.
using System.Linq;
using EncryptedPlayerPrefs;
using UnityEngine;
using Xunit;
using Weapon = WeaponsData.WeaponTypeForMenu;

public class MenuTests : GameTest
{
    static string Shown { get { return CameraMovement.currentScreenAndProperty.ScreenName; } }
    static Coins Coins { get { return Constants.Instance.coinsData; } }
    static WeaponsData Weapons { get { return Constants.Instance.weaponsData; } }
    static string Label(string name) { return Find<TextMesh>(name).text; }

    // Opens the menu once the load screen is gone, then taps the buttons in turn.
    void Menu(params string[] taps)
    {
        // The one-second wait clears the load screen, which is still present half a second after
        // start and gone by one second.
        Start("MainMenuScreen");
        Host.Wait(1f);
        foreach (string t in taps) Host.Tap(t);
    }

    [Fact]
    public void MenuOpensOnTheMainScreenWithFirstRunData()
    {
        Start("MainMenuScreen");
        // Half a second in, the load screen still exists; by the one-second mark it has been
        // removed.
        Host.Wait(0.5f);
        Assert.NotNull(GameObject.Find("LoadScreen"));
        Host.Wait(0.5f);
        Assert.Null(GameObject.Find("LoadScreen"));
        Assert.Equal("MainScreen", Shown);
        // The main screen sits at camera x 0, while the level screen is reached with the camera at
        // x -100.
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        // On a first run there are 2000 coins in every label and in saved data, and five graviton
        // charges.
        Assert.All(CommonCoinsUpdater.Instance.AllCoinsText, t => Assert.Equal("2000", t.text));
        Assert.Equal(2000, new Coins().TotalCoins);
        Assert.Equal(5, new WeaponsData().GravitonAvailable);
    }

    [Fact]
    public void MainScreenButtons()
    {
        // Sound-on mutes: the listener volume drops to 0 and the off icon replaces the on icon.
        // Sound-off later restores volume 1.
        Menu("Sound-on");
        MainScreen main = Find<MainScreen>("MainScreen");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(main.SoundOff.activeSelf && !main.SoundOn.activeSelf);
        Host.Tap("Sound-off");
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(main.SoundOn.activeSelf && !main.SoundOff.activeSelf);
        Host.Tap("More");
        // The More button only leaves an OpenURL line in the captured output, so the check reads
        // Output rather than any screen.
        Assert.Contains("OpenURL: market://search?q=eltetix", Output.ToString());
        Host.Tap("Shop");
        Assert.Equal("ShopScreen", Shown);
        Host.Tap("Back");
        Assert.Equal("MainScreen", Shown);
        Host.Tap("Play");
        Assert.Equal("LevelScreen", Shown);
        Host.Tap("Back");
        // The flag is set true first, so the later assertion shows that the Story button clears it
        // before StoryLine loads.
        MainStoryPlayController.toLoadMainScene = true;
        Host.Tap("Story");
        Host.Wait(0.3f);
        Assert.Equal("StoryLine", Application.loadedLevelName);
        Assert.False(MainStoryPlayController.toLoadMainScene);
    }

    [Fact]
    public void LevelScreenOpensAreaOneAndOffersTheLockedOnes()
    {
        // With the first-run 2000 coins, Area2 opens the not-enough-coins dialog. Its text asks
        // for 8000 more, so unlocking costs 10000.
        Menu("Play", "Area2");
        Assert.True(ShopScreenAndManager.Instance.NotEnoughCoins.activeSelf);
        Assert.Equal(new Vector3(-100, 0, -10), Camera.main.transform.position);
        Host.Tap("Cancel");
        // At 10000 coins the same kind of tap opens the confirmation instead, with Levels as the
        // product being bought.
        Coins.TotalCoins = 10000;
        Host.Tap("Area3");
        Assert.True(ShopScreenAndManager.Instance.AreYouSureObject.activeSelf);
        Assert.Equal(ShopScreenAndManager.ProductType.Levels, ShopScreenAndManager.currentlyBuying);
        Host.Tap("Cancel");
        Assert.Equal("LevelScreen", Shown);
        // Area1 is open from the start; it leads to player selection and records area 1 as loaded.
        Host.Tap("Area1");
        Assert.Equal("PlayerSelectionScreen", Shown);
        Assert.Equal(1, Constants.Instance.AreaLoaded);
    }

    [Fact]
    public void PlayerSelectionScrollsAndUnlocksAllPlayers()
    {
        Menu("Play", "Area1");
        Host.Wait(0.2f);
        PlayerSelectionScreen ps = PlayerSelectionScreen.Instance;
        // Player 0 is unlocked and both preview models animate.
        Assert.Equal("Player0", Label("PlayerName"));
        Assert.False(ps.Lock.activeSelf);
        Assert.True(ps.MaxPrefab.animation.isPlaying && ps.ZoePrefab.animation.isPlaying);
        // Four Next taps reach index 4, a locked player. The Max preview is moved to y -1000 out
        // of view, and the Zoe material takes that player's texture. The chosen type stays MALE
        // while the player is locked.
        for (int i = 0; i < 4; i++) Host.Tap("Next");
        Assert.Equal("24", Label("Age"));
        Assert.True(ps.Lock.activeSelf);
        Assert.Equal(-1000f, ps.MaxPrefab.transform.localPosition.y);
        Assert.Same(ps.playerSelections[4].TextureOfPlayer, ps.ZoeMaterial.mainTexture);
        Assert.Equal(MonsterAIParametersAndCommunication.PlayerType.MALE, MenuScreenGUI.plrType);
        // Three more taps reach the last index, 7, where the Next collider is disabled. Previous
        // returns to 6 and enables it again.
        for (int i = 0; i < 3; i++) Host.Tap("Next");
        Assert.False(ps.Next.collider.enabled);
        Host.Tap("Previous");
        Assert.Equal("Bio of player 6", Label("Bio"));
        Assert.True(ps.Next.collider.enabled);
        // Unlocking every player costs 20000: 25000 - 20000 = 5000. The unlocked female player
        // then becomes the chosen type.
        Coins.TotalCoins = 25000;
        Host.Tap("CharacterUnlockBox");
        Host.Tap("Okay");
        Assert.True(Weapons.isAllPlayersUnlocked);
        Assert.False(ps.Lock.activeSelf);
        Assert.Equal(5000, Coins.TotalCoins);
        Assert.Equal(MonsterAIParametersAndCommunication.PlayerType.FEMALE, MenuScreenGUI.plrType);
        // A second unlock attempt charges nothing and leaves the coins at 5000.
        Host.Tap("CharacterUnlockBox");
        Host.Tap("Okay");
        Assert.Equal(5000, Coins.TotalCoins);
        Host.Tap("Weapons");
        Assert.Equal("WeaponSelection", Shown);
    }

    [Fact]
    public void WeaponSelectionShowsBuysAndPlays()
    {
        // The first Next on the weapon screen shows the laser at 4000.
        Menu("Play", "Area1", "Weapons", "Next");
        WeaponSelectionScreen ws = WeaponSelectionScreen.Instance;
        Assert.Equal("LASER", Label("WeaponName"));
        Assert.Equal("4000", Label("Cost"));
        // Three more Next taps reach the graviton, which has 5 charges.
        for (int i = 0; i < 3; i++) Host.Tap("Next");
        Assert.Equal("Available : 5", Label("Available"));
        // One graviton charge costs 100: 2000 - 100 = 1900.
        Host.Tap("BuyBox");
        Assert.Equal("Available : 6", Label("Available"));
        Assert.Equal("1900", Label("Coins"));
        Host.Tap("Previous");
        Host.Tap("BuyBox");
        // With 1900 coins this weapon cannot be bought, so the not-enough-coins dialog opens.
        Assert.True(ShopScreenAndManager.Instance.NotEnoughCoins.activeSelf);
        Host.Tap("Cancel");
        Coins.TotalCoins = 12000;
        Host.Tap("Previous");
        Host.Tap("BuyBox");
        // The phaser costs 6000, and the confirmation message names both the phaser and its price.
        Assert.EndsWith("PHASER Gun\nfor 6000 coins ?", Label("Message"));
        Host.Tap("Okay");
        Assert.True(Weapons.isPhaserGunUnlocked && ws.UnlockedIfUnlocked.activeSelf);
        // Buying the already unlocked phaser again charges nothing: 12000 - 6000 = 6000.
        Host.Tap("BuyBox");
        Host.Tap("Okay");
        Assert.Equal(6000, Coins.TotalCoins);
        // Play from weapon selection first goes through StoryLine with toLoadMainScene set. The
        // second pass through the same buttons loads MainGameScene instead.
        Host.Tap("Play");
        Host.Wait(0.3f);
        Assert.Equal("StoryLine", Application.loadedLevelName);
        Assert.True(MainStoryPlayController.toLoadMainScene);
        Menu("Play", "Area1", "Weapons", "Play");
        Host.Wait(0.3f);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
    }

    [Fact]
    public void AreYouSureUnlocksAllLevels()
    {
        Menu("Play");
        // Unlocking all levels costs 10000, so 30000 leaves 20000. A restart shows that both the
        // coins and the unlock were saved.
        Coins.TotalCoins = 30000;
        Host.Tap("Area2");
        Assert.Equal("Are You sure you want\nto unlock All levels\nfor 10000 coins ?", Label("Message"));
        Host.Tap("Okay");
        Assert.Equal("LevelScreen", Shown);
        Assert.False(ShopScreenAndManager.Instance.AreYouSureObject.activeSelf);
        Assert.False(LevelScreen.Instance.AreaLocks.activeSelf);
        Assert.All(CommonCoinsUpdater.Instance.AllCoinsText, t => Assert.Equal("20000", t.text));
        Start("MainMenuScreen");
        Host.Wait(0.2f);
        Assert.Equal(20000, Coins.TotalCoins);
        Assert.True(Weapons.isAllLevelUnlocked);
    }

    [Fact]
    public void NotEnoughCoinsReturnsOrGoesToTheShop()
    {
        Menu("Play", "Area2");
        Assert.Equal("You need 8000 more coins\nto unlock all levels.", Label("NotEnoughText"));
        Host.Tap("Cancel");
        Assert.Equal("LevelScreen", Shown);
        // Cancel both hides the dialog and clears the isLevel flag.
        Assert.False(ShopScreenAndManager.Instance.NotEnoughCoins.activeSelf || NotEnoughCoinsText.isLevel);
        Host.Tap("Area2");
        // Back from a shop visit that began in the level dialog returns to LevelScreen, not
        // MainScreen.
        Host.Tap("GoShop");
        Assert.Equal("ShopScreen", Shown);
        Host.Tap("Back");
        Assert.Equal("LevelScreen", Shown);
    }

    [Fact]
    public void ShopWaitsWhileTheLoaderBlocksClicks()
    {
        Menu("Shop");
        // While the loader shows "Processing..", Back is ignored. ToggleCanTap lets TapToContinue
        // hide the loader. Back is still ignored right after that and only works after a
        // one-second wait.
        ShopLoader.Instance.Show();
        Assert.Equal("Processing..", Label("StatusText"));
        Host.Tap("Back");
        Assert.Equal("ShopScreen", Shown);
        ShopLoader.Instance.ToggleCanTap();
        Host.Tap("TapToContinue");
        Assert.False(ShopLoader.Instance.gameObject.activeSelf);
        Host.Tap("Back");
        Assert.Equal("ShopScreen", Shown);
        Host.Wait(1f);
        Host.Tap("Back");
        Assert.Equal("MainScreen", Shown);
    }

    [Fact]
    public void HelpShowsPlotThenControlsThenReturns()
    {
        Menu("Help");
        HelpScreen help = Find<HelpScreen>("HelpScreen");
        Assert.Equal("HelpScreen", Shown);
        // Plot switches to the controls page, and Controls leaves Help for the main screen.
        // Reopening Help starts on the plot page again.
        Host.Tap("Plot");
        Assert.True(help.Controls.activeSelf && !help.Plot.activeSelf);
        Host.Tap("Controls");
        Assert.Equal("MainScreen", Shown);
        Host.Tap("Help");
        Assert.True(help.Plot.activeSelf);
    }

    [Fact]
    public void DebugTrapDoorGivesCoinsAndDeletesPrefsWithThePassword()
    {
        Menu("Play", "Final");
        DebugTrapDoor door = Find<DebugTrapDoor>("DebugTrapDoorInit");
        // The trap door script starts disabled; twenty taps on its init object turn it on, and
        // Final then draws its GUI.
        Assert.False(door.enabled);
        for (int i = 0; i < 20; i++) Host.Tap("DebugTrapDoorInit");
        Host.Tap("Final");
        Assert.Contains("button: 1 M", GUILayout.Drawn);
        // Without the typed password the 1 M button leaves the coins at 2000. After it, the button
        // adds 1000000 and saves: 2000 + 1000000 = 1002000.
        Host.Press("1 M");
        Assert.Equal(2000, Coins.TotalCoins);
        Host.Type("DEBUG_PASSWORD_PLACEHOLDER");
        Host.Press("1 M");
        Assert.Equal(1002000, new Coins().TotalCoins);
        // Delete removes saved prefs, including the key the coin total is read from.
        Host.Press("Delete");
        Assert.False(PlayerPrefs.HasKey("ElteTix2"));
    }

    [Fact]
    public void AdsSetUpHiddenThenChartBoostAndTheBannerUnlessRemoved()
    {
        Start("MainMenuScreen");
        Host.Wait(0.5f);
        // The expected order is: banner set up, banner hidden, then the ad service initialised.
        // The interstitial is cached only after about 1.1 seconds, and an ad is shown some 2
        // seconds later.
        Assert.Matches("Ads: banner set up(.|\n)*Ads: banner hidden(.|\n)*ChartBoost: initialised", Output.ToString());
        Assert.True(AdvertisementHandler.IsShown);
        Assert.DoesNotContain("ChartBoost: interstitial cached", Output.ToString());
        Host.Wait(0.6f);
        Assert.Contains("ChartBoost: interstitial cached", Output.ToString());
        Assert.DoesNotMatch("ChartBoost: .* shown", Output.ToString());
        Host.Wait(2f);
        Assert.Matches("ChartBoost: (interstitial|more apps) shown", Output.ToString());
        // After RemoveID, the next start leaves the banner not shown.
        CommonCoinsUpdater.Instance.RemoveID();
        Start("MainMenuScreen");
        Host.Wait(0.5f);
        Assert.False(AdvertisementHandler.IsShown);
    }

    [Fact]
    public void LoadingScreenCountsUpThenLoadsTheTarget()
    {
        Start("MainMenuScreen");
        // LoadLevel passes through LoadingScreen, whose counter rises by 25 each frame. The first
        // sample is skipped.
        LoadingScreen.LoadLevel("MainMenuScreen");
        var seen = Enumerable.Range(0, 5).Select(_ =>
        {
            Host.Wait(0.01f);
            return Application.loadedLevelName == "LoadingScreen" ? Label("LoadingText") : Application.loadedLevelName;
        }).ToList();
        // Read after each frame: the scene loads at the end of the frame that showed 75.
        Assert.Equal(new[] { "Loading (0)", "Loading (25)", "Loading (50)", "MainMenuScreen" }, seen.Skip(1));
    }

    [Theory]
    [InlineData(1000000, "1000000")]
    [InlineData(1000001, "1 m +")]
    public void CoinsFormatted(int coins, string text)
    {
        Start("MainMenuScreen");
        Host.Wait(0.1f);
        Coins.TotalCoins = coins;
        Assert.Equal(text, Coins.CoinsFormatted());
    }

    [Fact]
    public void WeaponsDataBuysAndReadsOnlyItsOwnSavedValues()
    {
        Start("MainMenuScreen");
        Host.Wait(0.1f);
        // canBuy compares coins with the price: at 6000 the phaser can be bought, at 5999 it
        // cannot.
        Coins.TotalCoins = 6000;
        Assert.True(Weapons.canBuy(Weapon.PHASER));
        Coins.TotalCoins = 5999;
        Assert.False(Weapons.canBuy(Weapon.PHASER));
        // 5999 - 4000 for the laser - 100 for one graviton = 1899. A fresh WeaponsData and a fresh
        // Coins both read these values back.
        Weapons.Buy(Weapon.LASER);
        Weapons.Buy(Weapon.GRAVITON);
        WeaponsData saved = new WeaponsData();
        Assert.True(saved.isLaserGunUnlocked);
        Assert.Equal(6, saved.GravitonAvailable);
        Assert.Equal(1899, new Coins().TotalCoins);
        // Values written to these keys through Prefs directly are not accepted. A fresh
        // WeaponsData reads the laser as locked and the graviton count as 0.
        Prefs.SetInt("ElteTixKey-41", 1);
        Prefs.SetString("ElteTixKey-78", "ElteTixKey-79_7");
        saved = new WeaponsData();
        Assert.False(saved.isLaserGunUnlocked);
        Assert.Equal(0, saved.GravitonAvailable);
    }
}
