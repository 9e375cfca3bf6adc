/*
 * Builds the menu and loading scenes from code. MainMenuScreen places six screen roots 20 units
 * apart down y, each with its script, buttons and a Coins text, and two popups off to the side at
 * x -100. It then ties each screen to a camera target and script in CameraMovement, disables all
 * but the first script, and adds the managers. Buttons and SoundButtons lay out the shared button
 * rows and sound toggles.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // The menu: one camera moving between six screens 20 units apart (CameraMovement.ScreenType order), the popups at
    // x = -100 where the screens send the camera, and the managers.
    static void MainMenuScreen()
    {
        Camera cam = Cam("Main Camera", null, new Vector3(0, 0, -10));
        CameraMovement move = cam.gameObject.AddComponent<CameraMovement>();
        // A child 1 unit before the camera, so the load screen moves with it.
        move.LoadScreen = Obj("LoadScreen", cam.transform, new Vector3(0, 0, 1));
        string[] names = { "MainScreen", "LevelScreen", "PlayerSelectionScreen", "WeaponSelection", "ShopScreen", "HelpScreen" };
        // Screen i is at y = -20·i: MainScreen at 0, LevelScreen at -20, down to HelpScreen at
        // -100.
        Transform[] s = names.Select((n, i) => Obj(n, null, new Vector3(0, -20 * i, 0)).transform).ToArray();
        // One Coins text per screen, all passed to CommonCoinsUpdater below.
        var coins = s.Select(t => Text("Coins", t)).ToArray();

        MainScreen main = s[0].gameObject.AddComponent<MainScreen>();
        SoundButtons(s[0], out main.SoundOn, out main.SoundOff);
        Buttons(s[0], -2, "Play", "Story", "Shop", "Help", "More");

        LevelScreen level = s[1].gameObject.AddComponent<LevelScreen>();
        SoundButtons(s[1], out level.SoundOn, out level.SoundOff);
        Buttons(s[1], 3, "Back", "Shop", "More");
        // Area1 to Area5 fill a row at x -5 to 5. Area6 and Area7 start a second row at y -2.
        Buttons(s[1], 0, "Area1", "Area2", "Area3", "Area4", "Area5");
        Buttons(s[1], -2, "Area6", "Area7");
        level.AreaLocks = Obj("AreaLocks", s[1]);
        GameObject trap = Box("DebugTrapDoorInit", s[1], new Vector3(-5, -4.5f, 0), Vector3.one);
        trap.AddComponent<DebugTrapDoorInit>();
        // The trap door gets both scripts; DebugTrapDoor starts disabled.
        trap.AddComponent<DebugTrapDoor>().enabled = false;
        Box("Final", s[1], new Vector3(5, -4.5f, 0), Vector3.one);

        PlayerSelectionScreen ps = s[2].gameObject.AddComponent<PlayerSelectionScreen>();
        SoundButtons(s[2], out ps.SoundOn, out ps.SoundOff);
        Buttons(s[2], 3, "Back", "Shop", "More");
        // pb is 0 Previous, 1 Weapons, 2 Next, 3 CharacterUnlockBox. The fourth sits at x -5 +
        // 2.5·3 = 2.5.
        GameObject[] pb = Buttons(s[2], -3, "Previous", "Weapons", "Next", "CharacterUnlockBox");
        ps.Previous = pb[0];
        ps.Next = pb[2];
        ps.TransparentMat = Mat("TransparentMat");
        ps.DisabledMat = Mat("DisabledMat");
        // The first player shows at start, so Previous starts disabled.
        pb[0].collider.enabled = false;
        pb[0].AddComponent<MeshRenderer>().sharedMaterial = ps.DisabledMat;
        pb[2].AddComponent<MeshRenderer>().sharedMaterial = ps.TransparentMat;
        // Eight entries, Player0 to Player7, with ages "20" to "27".
        ps.playerSelections = Enumerable.Range(0, 8).Select(i => new Players
            { Name = "Player" + i, Age = (20 + i).ToString(), Bio = "Bio of player " + i, TextureOfPlayer = Tex("Player" + i) }).ToArray();
        ps.MaxMaterial = Mat("MaxMaterial");
        ps.ZoeMaterial = Mat("ZoeMaterial");
        string[] clips = { "emo01", "emo02", "emo03", "walk01", "walk02", "walk03", "run01", "run02", "run03", "run-jump",
            "roll-left", "roll-forward", "roll-backward", "reload", "jump", "firing01", "firing02", "firing03", "firing04",
            "firing05", "attack01", "attack02", "attack03", "attack04", "attack05" };
        ps.MaxPrefab = Clips(Obj("Max", s[2]), 1f, clips).gameObject;
        ps.ZoePrefab = Clips(Obj("Zoe", s[2]), 1f, clips).gameObject;
        ps.Lock = Obj("Lock", s[2]);
        // The bulk unlock is offered only while the lock shows; the first player, shown at start, is free.
        pb[3].transform.parent = ps.Lock.transform;
        // Hiding the lock hides the unlock button, now its child.
        ps.Lock.SetActive(false);
        ps.TextMesh_PlayerName = Text("PlayerName", s[2]);
        ps.TextMesh_Age = Text("Age", s[2]);
        ps.TextMesh_Bio = Text("Bio", s[2]);

        WeaponSelectionScreen ws = s[3].gameObject.AddComponent<WeaponSelectionScreen>();
        SoundButtons(s[3], out ws.SoundOn, out ws.SoundOff);
        Buttons(s[3], 3, "Back", "Shop", "More");
        // wb is 0 Previous, 1 BuyBox, 2 Next, 3 Play.
        GameObject[] wb = Buttons(s[3], -3, "Previous", "BuyBox", "Next", "Play");
        ws.PreviousBtn = wb[0].AddComponent<MeshRenderer>();
        ws.NextBtn = wb[2].AddComponent<MeshRenderer>();
        ws.disableMat = Mat("DisableMat");
        ws.invisibleMat = Mat("InvisibleMat");
        // Six entries in menu order. Names come from the enum, so PHOTON gives "PHOTON" and "About
        // PHOTON".
        ws.weaponsGUI = new[] { WeaponsData.WeaponTypeForMenu.PHOTON, WeaponsData.WeaponTypeForMenu.LASER, WeaponsData.WeaponTypeForMenu.PHASER,
            WeaponsData.WeaponTypeForMenu.BLACKRADION, WeaponsData.WeaponTypeForMenu.GRAVITON, WeaponsData.WeaponTypeForMenu.TIMEWRAP }
            .Select(t => new WeaponsGUI { Name = t.ToString(), info = "About " + t, WeaponImg = Tex(t.ToString()), weaponType = t }).ToArray();
        ws.NameText = Text("WeaponName", s[3]);
        ws.InfoText = Text("WeaponInfo", s[3]);
        ws.WeaponImage = Mat("WeaponImage");
        ws.CoinsIfNotUnlocked = Obj("CoinsIfNotUnlocked", s[3]);
        ws.CostIfNotUnlocked = Text("Cost", ws.CoinsIfNotUnlocked.transform);
        ws.PowersIfPowers = Obj("PowersIfPowers", s[3]);
        ws.CostIfPower = Text("PowerCost", ws.PowersIfPowers.transform);
        ws.AvailableTextIfPower = Text("Available", ws.PowersIfPowers.transform);
        ws.UnlockedIfUnlocked = Obj("UnlockedIfUnlocked", s[3]);
        // BuyBox shows only with a price: a gun not yet bought, or a power.
        wb[1].transform.parent = ws.CoinsIfNotUnlocked.transform;
        // A second BuyBox for the powers group copies the first one's local position and scale.
        Box("BuyBox", ws.PowersIfPowers.transform, wb[1].transform.localPosition, wb[1].transform.localScale);

        ShopScreenAndManager shop = s[4].gameObject.AddComponent<ShopScreenAndManager>();
        Buttons(s[4], 3, "Back", "RestorePurchase");
        ShopLoader loader = Obj("ShopLoader", s[4]).AddComponent<ShopLoader>();
        // The tap target sits below the loader and 1 unit nearer the camera.
        loader.TapToContinue = Box("TapToContinue", loader.transform, new Vector3(0, -1, -1), new Vector3(6, 2, 1));
        loader.StatusText = Text("StatusText", loader.transform);

        HelpScreen help = s[5].gameObject.AddComponent<HelpScreen>();
        help.Plot = Box("Plot", s[5], Vector3.zero, new Vector3(8, 6, 1));
        // Plot and Controls share one spot; Controls starts hidden.
        help.Controls = Box("Controls", s[5], Vector3.zero, new Vector3(8, 6, 1));
        help.Controls.SetActive(false);

        // Created after the screens, so a screen's click is handled before a popup moves the camera back.
        AreYouSure sure = Obj("AreYouSure", null, new Vector3(-100, 0, 0)).AddComponent<AreYouSure>();
        sure.messageText = Text("Message", sure.transform);
        Buttons(sure.transform, -2, "Okay", "Cancel");
        NotEnoughCoinsText poor = Obj("NotEnoughCoins", null, new Vector3(-100, 0, 0)).AddComponent<NotEnoughCoinsText>();
        poor.ForPlayersAndLevels = Obj("ForPlayersAndLevels", poor.transform);
        poor.Text = Text("NotEnoughText", poor.ForPlayersAndLevels.transform);
        Buttons(poor.transform, -2, "Cancel", "GoShop");
        shop.AreYouSureObject = sure.gameObject;
        shop.NotEnoughCoins = poor.gameObject;
        // Both popups are hidden only after the shop holds their references.
        sure.gameObject.SetActive(false);
        poor.gameObject.SetActive(false);

        // Kept in the same order as names, so index i matches screen i.
        MonoBehaviour[] scripts = { main, level, ps, ws, shop, help };
        // Each target is its screen's position 10 units back on z, the camera's own start offset.
        // LevelScreen targets (0, -20, -10).
        move.screens = names.Select((n, i) => new ScreenAndProperty
            { ScreenName = n, TargetLocation = s[i].position + new Vector3(0, 0, -10), AttachedScript = scripts[i] }).ToArray();
        // SetTargetScreen leaves only the shown screen's script enabled.
        foreach (MonoBehaviour m in scripts.Skip(1)) m.enabled = false;

        Obj("InitConstants").AddComponent<InitConstants>().ConstantsPrefab = Prefab(Obj("Constants")).AddComponent<Constants>().gameObject;
        Obj("MenuScreenGUI").AddComponent<MenuScreenGUI>();
        CommonCoinsUpdater updater = Obj("CommonCoinsUpdater").AddComponent<CommonCoinsUpdater>();
        updater.AllCoinsText = coins;
        updater.BtnClickSound = Sound("Click");
        Obj("AdvertisementManager").AddComponent<AdvertisementManager>();
        Obj("ChartBoostUIManager").AddComponent<ChartBoostUIManager>();
    }

    // A row of buttons across a screen, 2.5 units apart from the left.
    static GameObject[] Buttons(Transform screen, float y, params string[] names)
    {
        // x = -5 + 2.5·i, so the fifth button, i = 4, sits at x 5.
        return names.Select((n, i) => Box(n, screen, new Vector3(-5 + 2.5f * i, y, 0), new Vector3(2, 1, 1))).ToArray();
    }

    // The two sound icons at the top right; the one for "off" shows only while sound is off.
    static void SoundButtons(Transform screen, out GameObject on, out GameObject off)
    {
        // Both icons share (5, 3), so only the active one can be seen or hit.
        on = Box("Sound-on", screen, new Vector3(5, 3, 0), new Vector3(1, 1, 1));
        off = Box("Sound-off", screen, new Vector3(5, 3, 0), new Vector3(1, 1, 1));
        off.SetActive(false);
    }

    static void LoadingScreen()
    {
        Cam("Main Camera", null, new Vector3(0, 0, -10));
        // global:: is needed because, inside Scenes, the name LoadingScreen would resolve to this
        // method, not the component type.
        global::LoadingScreen loading = Obj("LoadingScreen").AddComponent<global::LoadingScreen>();
        loading.text = Text("LoadingText", loading.transform);
    }
}
