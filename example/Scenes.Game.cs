/*
 * Builds the game scene from code, with no scene file. MainGameScene creates the shared linker, a
 * HUD camera at y 1000 and a pause/game-over camera at y 2000, two player characters, the slam,
 * the thunder beam, spawning with a generated map prefab, and a pool manager whose prefab list
 * order is its index order. Weapon, Button, Gui, Player, Map, Fx and Monster each return a
 * configured object that MainGameScene hands to the managers. Objects that must start hidden are
 * deactivated only after their children and references are attached.
 */
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer. HUD buttons and the joystick mask use it, character
    /// roots use 8, and pooled monsters use 10.
    /// </summary>
    const int GuiLayer = 5, PlayerLayer = 8, MonsterLayer = 10;

    // The game scene: the HUD sits at y 1000 and the pause and game-over screens at y 2000, each before its own camera.
    static void MainGameScene()
    {
        UniversalLinker linker = Obj("UniversalLinker").AddComponent<UniversalLinker>();
        // The arguments are fire delay, power, width and sound. Phaser and BlackRadion get power
        // 0.
        linker.Bullet_NormalProp = Weapon(0.3f, 25, 0.2f, "Photon");
        linker.Bullet_LaserProp = Weapon(0.2f, 40, 0.1f, "Laser");
        linker.Bullet_PhaserProp = Weapon(1.5f, 0, 0.5f, "Phaser");
        linker.Bullet_BlackRadionProp = Weapon(2f, 0, 0.8f, "BlackRadion");
        linker.BtnClickSound = Sound("Click");
        linker.TeleportSound = Sound("Teleport");
        linker.PickUpSound = Sound("PickUp");
        linker.BlackRadiationObject = Obj("BlackRadiation");
        linker.BlackRadiationObject.SetActive(false);

        // Tagged "Untagged", so Camera.main, which Unity finds by the MainCamera tag, never
        // returns it. Depth 1 draws it over depth-0 cameras.
        Transform hud = Cam("CrossHairCamera", null, new Vector3(0, 1000, -10), "Untagged").transform;
        hud.camera.depth = 1;
        TimeScaleEventManager timeScale = Obj("TimeScaleEventManager").AddComponent<TimeScaleEventManager>();
        // Local z 10 puts the group on the plane 10 units before the HUD camera, the same plane
        // the buttons use.
        timeScale.SlowMotionScopeGroup = Obj("SlowMotionScopeGroup", hud, new Vector3(0, 0, 10));
        GameObject music = Obj("Music", timeScale.transform);
        music.AddComponent<AudioSource>().clip = Sound("Music", 60);
        music.AddComponent<AudioController>();

        Transform screens = Cam("PauseCamera", null, new Vector3(0, 2000, -10), "Untagged").transform;
        // Depth 2 draws the pause and game-over screens above the HUD.
        screens.camera.depth = 2;
        screens.gameObject.AddComponent<PauseBtnHandler>().referedCamera = screens.camera;
        GameOverAndScore gameOver = Obj("GameOverAndScore").AddComponent<GameOverAndScore>();
        gameOver.GameOverScreen = Obj("GameOverScreen", screens, new Vector3(0, 0, 10));
        Transform over = gameOver.GameOverScreen.transform;
        gameOver.ScoreText = Text("ScoreText", over);
        gameOver.KillsText = Text("KillsText", over);
        gameOver.BestScoreText = Text("BestScoreText", over);
        // The game-over buttons sit in a row at y -3, at x 3, 0 and -3.
        Button("Replay", over, 3, -3);
        Button("Home", over, 0, -3);
        Button("LevelScreen", over, -3, -3);

        // Constants is built as a prefab and handed to InitConstants rather than placed in the
        // scene as a plain object.
        GameObject constants = Prefab(Obj("Constants"));
        constants.AddComponent<Constants>();
        Obj("InitConstants").AddComponent<InitConstants>().ConstantsPrefab = constants;

        // The HUD: joystick textures, counters and buttons (shown after the preloader), health bar.
        TheJoyStick stick = Obj("TheJoyStick").AddComponent<TheJoyStick>();
        stick.crossHairCamera = hud.camera;
        // 1 << 5 is 32, a mask holding only the GUI layer that the HUD buttons are put on below.
        stick.guiLayerMask = 1 << GuiLayer;
        // Gui anchors each texture at the screen centre. The insets are in pixels from that point,
        // so (-64, -64, 128, 128) centres a 128-pixel square and the shoot texture sits right of
        // and below centre.
        stick.Movement_MainJoyStickTexture = Gui("Movement_MainJoyStickTexture", stick.transform, new Rect(-64, -64, 128, 128));
        stick.Movement_ThumbTexture = Gui("Movement_ThumbTexture", stick.transform, new Rect(-32, -32, 64, 64));
        stick.Shoot_Texture = Gui("Shoot_Texture", stick.transform, new Rect(250, -300, 100, 100));
        linker.PowerNumberGUI = Obj("PowerNumberGUI", hud, new Vector3(0, 0, 10));
        Transform power = linker.PowerNumberGUI.transform;
        linker.GravitonNumberText = Text("GravitonNumberText", power);
        linker.TimeWrapNumberText = Text("TimeWrapNumberText", power);
        // Each HUD button is moved to GuiLayer after creation, so the joystick's mask covers it.
        Button("PauseButton", power, -6, 5).layer = GuiLayer;
        Button("ChangeWeapon", power, 2, 5).layer = GuiLayer;
        Button("GravitonPulse", power, 4, 5).layer = GuiLayer;
        Button("TimeWrap", power, 6, 5).layer = GuiLayer;
        linker.PowerNumberGUI.SetActive(false);
        linker.CurrentWeaponText = Text("CurrentWeaponText", hud, "Photon Gun");
        Obj("HealthBarMain", hud, new Vector3(-5, 4, 10));
        // One hidden "Reloading" text is shared by both characters' reload scripts.
        GameObject reloading = Text("ReloadingText", hud, "Reloading").gameObject;
        reloading.SetActive(false);

        // Both characters; the one not chosen stays inactive until MonsterAIParametersAndCommunication destroys it.
        MonsterAIParametersAndCommunication mai = Obj("MonsterAIParametersAndCommunication").AddComponent<MonsterAIParametersAndCommunication>();
        // Male is chosen only when arriving from the main screen with plrType MALE; any other path
        // keeps Male inactive.
        bool male = MenuScreenGUI.isRedirectedFromMainScreen && MenuScreenGUI.plrType == MonsterAIParametersAndCommunication.PlayerType.MALE;
        mai.currentPlayerType = MonsterAIParametersAndCommunication.PlayerType.FEMALE;
        mai.Male = Player("Male", stick, reloading);
        mai.Female = Player("Female", stick, reloading);
        (male ? mai.Female : mai.Male).SetActive(false);
        // Each character's PlayerController child gets MainObjectProperties built from its own
        // root.
        foreach (GameObject p in new[] { mai.Male, mai.Female })
            p.transform.Find("PlayerController").GetComponent<PlayerController>().mainObjHdl = new MainObjectProperties(p);
        // A bell curve: 1 at 0, 0 at 0.5, 1 again at 1. One instance serves the jump, fall-off and
        // ping-pong curves.
        AnimationCurve bell = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 1));
        mai._JumpCuvre = mai._GroundFallOffCuvre = mai._PingPong = bell;
        mai._FallOffCuvre1 = new CurveExtended { curve = bell };
        mai._SpeedFallOffCuvre1 = new CurveExtended { curve = bell };
        mai._FrozenAlienMat = Mat("FrozenAlien");
        mai._FrozenGreenAlienMat = Mat("FrozenGreenAlien");
        mai._JumpSound = Sound("Jump");
        mai._KickHitSound = Sound("KickHit");
        mai._PlayerBullet_Normal = Sound("PlayerBullet");
        mai.BlackRadiationObject = linker.BlackRadiationObject;

        PauseController pause = Obj("PauseController").AddComponent<PauseController>();
        pause.PauseScreenObject = Obj("PauseScreen", screens, new Vector3(0, 0, 10));
        Transform ps = pause.PauseScreenObject.transform;
        pause.SoundOff = Obj("SoundOff", ps);
        Button("Resume", ps, 0, 1);
        Button("SoundOnOff", ps, -3, 1);
        Button("TellaFriend", ps, 3, 1);
        Button("Home", ps, -3, -1);
        Button("LevelScreen", ps, 0, -1);
        Button("Replay", ps, 3, -1);

        GameObject slam = Box("GroundEnergySlam", null, Vector3.zero, new Vector3(1, 1, 14));
        // A 90° turn about x maps local z onto world -y, so the 14-unit length of the trigger box
        // runs vertically.
        slam.transform.localEulerAngles = new Vector3(90, 0, 0);
        slam.GetComponent<BoxCollider>().isTrigger = true;
        slam.AddComponent<AudioSource>().clip = Sound("Slam", 3);
        GroundEnergySlam slamScript = slam.AddComponent<GroundEnergySlam>();
        // IdealLocalScale and zScale repeat the box's own size, 14 on z.
        slamScript.IdealLocalScale = new Vector3(1, 1, 14);
        slamScript.zScale = 14;
        mai.GroundEnergySlam = slam.transform;

        GameObject beam = Obj("ThunderLine");
        LineRenderer line = beam.AddComponent<LineRenderer>();
        ThunderMaterialAnimator thunder = beam.AddComponent<ThunderMaterialAnimator>();
        // The line renderer and the animator share one material, so changes the animator makes to
        // myMaterial show on the line.
        thunder.myMaterial = line.sharedMaterial = Mat("Thunder");
        thunder.myLineRenderer = line;
        thunder.SCIFIBULLETHOLE_renderer = Obj("SCIFIBULLETHOLE", beam.transform).AddComponent<MeshRenderer>();
        thunder.SCIFIBULLETHOLE_transform = thunder.SCIFIBULLETHOLE_renderer.transform;
        // The beam starts hidden and reaches the monster AI only through its LineRenderer.
        beam.SetActive(false);
        mai.ThunderLineRenderer = line;

        SpawnController spawn = Obj("SpawnController").AddComponent<SpawnController>();
        spawn.PreLoader = Text("PreLoader", hud, "Loading").gameObject;
        // The preloader text is created hidden on the HUD.
        spawn.PreLoader.SetActive(false);
        spawn.MapBasePrefab = Map();
        Obj("FloodCreationAndManager").AddComponent<FloodCreationAndManager>();

        // The pools, in PoolPropertyIndex order.
        TheGamePoolManager pool = Obj("TheGamePoolManager").AddComponent<TheGamePoolManager>();
        // With the bullet hole at index 0, the list runs as follows: the seven effects take 1 to
        // 7, ALIEN_03 to ALIEN_09 take 8 to 14, FloodTeleport 15, AlienBlast 16, and Coins, Medic
        // and PickUp take 17 to 19.
        GameObject hole = Prefab(Obj("BulletHole"));
        hole.AddComponent<MeshRenderer>();
        hole.AddComponent<BulletHoleDestruction>();
        pool.TheObjectPrefabs.Add(hole);
        foreach (string fx in new[] { "BarrelDebris", "BulletHit", "BloodSprayGreen", "RockDebris", "CartoonFight", "MonsterBullet", "MonsterDeadBurst" })
            pool.TheObjectPrefabs.Add(Fx(fx));
        for (int n = 3; n <= 9; n++) pool.TheObjectPrefabs.Add(Monster(n));
        pool.TheObjectPrefabs.Add(Fx("FloodTeleport"));
        GameObject blast = Prefab(Obj("AlienBlast"));
        Transform piece = Obj("Piece", blast.transform).transform;
        // The blast has a single piece, which moves in the up direction.
        blast.AddComponent<AlienBlastScripted>().AllChilds = new[] { new ChildObjectsAndProperties { child = piece, Direction = Vector3.up } };
        pool.TheObjectPrefabs.Add(blast);
        foreach (string bonus in new[] { "Coins", "Medic", "PickUp" })
            pool.TheObjectPrefabs.Add(Prefab(Obj(bonus)));
    }

    static WeaponProperty Weapon(float delay, float power, float width, string sound)
    {
        // The texture tiling factor is fixed at 5 for every weapon; the other fields come from the
        // arguments.
        return new WeaponProperty { DelayBetweenFire = delay, Power = power, TextureTilingFactor = 5, width = width, audioClip = Sound(sound) };
    }

    // A screen button: a collider on the plane 10 units before its camera (x and y within about 7.7 by 5.8).
    static GameObject Button(string name, Transform parent, float x, float y)
    {
        // The box is 1.5 wide, 1 high and 0.2 deep, at (x, y) on the parent's own plane.
        return Box(name, parent, new Vector3(x, y, 0), new Vector3(1.5f, 1, 0.2f));
    }

    static GUITexture Gui(string name, Transform parent, Rect inset)
    {
        // Viewport (0.5, 0.5) is the screen centre, the point the pixel inset is measured from.
        GUITexture g = Obj(name, parent, new Vector3(0.5f, 0.5f, 0)).AddComponent<GUITexture>();
        g.pixelInset = inset;
        return g;
    }

    // A character: root with clips and controller, the spine, the PlayerController child with the gun below it, the camera.
    static GameObject Player(string name, TheJoyStick stick, GameObject reloading)
    {
        // Starts 1 unit up, tagged Player, on layer 8.
        GameObject root = Obj(name, null, new Vector3(0, 1, 0));
        root.tag = "Player";
        root.layer = PlayerLayer;
        Animation anim = Clips(root, 1f, "attack03", "attack04", "attack05", "firenew", "firing04", "idle02", "run02", "walk",
            "walk-back", "strafe-left", "strafe-right", "runstrafe-left", "runstrafe-right", "hit02", "death01", "death02", "get-up", "reload");
        root.AddComponent<CharacterController>();
        Obj("Bip01 Spine1", root.transform, new Vector3(0, 0.5f, 0));
        // Every clip holds the spine in its rest pose; the aim turns it again after the clip in LateUpdate.
        float[] rest = { 0, 0, 0, 1 };
        // "xyzw"[i] pairs each rotation component with rest[i], giving every clip a constant
        // identity rotation (0, 0, 0, 1) on the spine.
        foreach (AnimationState s in anim)
            for (int i = 0; i < 4; i++)
                s.clip.SetCurve("Bip01 Spine1", typeof(Transform), "localRotation." + "xyzw"[i], new AnimationCurve(new Keyframe(0, rest[i])));
        GameObject pcObj = Obj("PlayerController", root.transform);
        // The aim point sits 0.5 up and 0.3 forward of the PlayerController. The muzzle flash sits
        // 0.3 further along it and starts hidden.
        Transform aim = Obj("BulletSpawnDirection", pcObj.transform, new Vector3(0, 0.5f, 0.3f)).transform;
        GameObject flash = Obj("MuzzelFlash", aim, new Vector3(0, 0, 0.3f));
        flash.SetActive(false);
        ShootingController shooting = aim.gameObject.AddComponent<ShootingController>();
        aim.gameObject.AddComponent<AudioSource>();
        PlayerController pc = pcObj.AddComponent<PlayerController>();
        shooting.MuzzelFlash = flash;
        shooting.animationLink = anim;
        shooting.plrCntrl = pc;
        pc.currentPlayerProperties = new PlayerProperties { Name = name, joyStick = stick };
        pc.plrAnimations = new PlayerAnimations { WalkAnimationName = "walk", RunAnimationName = "run02",
            Strafe_LeftRight = new[] { "strafe-left", "strafe-right" }, RunStrafe_LeftRight = new[] { "runstrafe-left", "runstrafe-right" } };
        pc.wpnsAndFncts = new WeaponAndFunctions { MuzzelFlash = flash, shootingContrlr = shooting };
        ReloadDuringPhaserGunShoot reload = pcObj.AddComponent<ReloadDuringPhaserGunShoot>();
        reload.ReloadingText = reloading;
        // The reload script starts disabled on each character.
        reload.enabled = false;

        // The camera is a child of the root, 3 up and 6 behind. Position2 and Position3 are
        // progressively higher and closer to the root.
        Camera cam = Cam("Main Camera", root.transform, new Vector3(0, 3, -6));
        CameraSystem follow = cam.gameObject.AddComponent<CameraSystem>();
        follow.Target = root.transform;
        follow.IdealPosition = new Vector3(0, 3, -6);
        follow.Position2 = new Vector3(0, 4, -3);
        follow.Position3 = new Vector3(0, 5, -1);
        // Mask 1 covers only layer 0, Default.
        follow.ColliderLayerMask = 1;
        Obj("CrossHair", aim).AddComponent<CrossHairAlignmentManager>().mainCameraTransform = cam.transform;
        return root;
    }

    // The map kept across loads: LoadArea with the seven areas, the energy field and the ship with its points per area.
    static GameObject Map()
    {
        // The map is a prefab that SpawnController receives. Its seven area prefabs and positions
        // are filled in the loop below.
        GameObject map = Prefab(Obj("MapBase"));
        LoadArea load = map.AddComponent<LoadArea>();
        load.AreaIndexToLoad = 1;
        load.AreaPrefabs = new GameObject[7];
        load.AreaPositions = new Vector3[7];
        load.EnergyField = Obj("EnergyField", map.transform).transform;
        load.SpaceShip = Obj("SpaceShip", map.transform).transform;
        Obj("CreationPoint", load.SpaceShip, new Vector3(0, -2, 0));
        SpaceShipMovement ship = load.SpaceShip.gameObject.AddComponent<SpaceShipMovement>();
        ship.EneryFieldBox = load.EnergyField.gameObject;
        for (int i = 0; i < 7; i++)
        {
            // Areas are 300 apart on x. For i = 2, x is 600 and the ship's entry is
            // "580,10,-40$600,10,-40$620,10,-40$": three points at x - 20, x and x + 20, each
            // ended by $.
            int x = 300 * i;
            load.AreaPositions[i] = new Vector3(x, 0, 0);
            ship.TranslationDataofLevel[i] = $"{x - 20},10,-40${x},10,-40${x + 20},10,-40$";
            GameObject area = Prefab(Obj("Area" + (i + 1)));
            // The ground box is 2 thick centred at y -1, so its top is y 0. The wall stands 60
            // ahead on z.
            Box("Ground", area.transform, new Vector3(0, -1, 0), new Vector3(200, 2, 200));
            Box("Wall", area.transform, new Vector3(0, 5, 60), new Vector3(200, 10, 1));
            for (int b = -1; b <= 1; b++)
            {
                // Three barrels per area, at x -20, 0 and 20.
                GameObject barrel = Box("Barrel", area.transform, new Vector3(20 * b, 1, 10), new Vector3(1, 2, 1));
                barrel.AddComponent<MeshRenderer>();
                barrel.AddComponent<BarrelHealthAndDestruction>();
            }
            load.AreaPrefabs[i] = area;
        }
        return map;
    }

    static GameObject Fx(string name)
    {
        GameObject go = Prefab(Obj(name));
        go.AddComponent<ParticleSystem>();
        // Each pooled effect gets a particle system and an auto-destruct script set to
        // OnlyDeactivate.
        go.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        return go;
    }

    // ALIEN_0n: the digit at name[7] is its monster type (TheGamePoolManager.MonsterTypeToGamePoolIndex), and AttackMethods.MonsterType ALIEN_0n is n - 1.
    static GameObject Monster(int n)
    {
        // For n = 5 the name is "ALIEN_05": name[7] is '5' and the attack type is 4.
        GameObject m = Prefab(Obj("ALIEN_0" + n));
        m.layer = MonsterLayer;
        Clips(m, 1.5f, "move", "attack1", "attack2", "jumpstart", "jumpair", "jumpend", "damage1", "death");
        m.AddComponent<CharacterController>();
        m.AddComponent<AudioSource>().clip = Sound("Scream");
        MeshRenderer body = Obj("Body", m.transform).AddComponent<MeshRenderer>();
        MonsterAI ai = m.AddComponent<MonsterAI>();
        ai.rendererHolder = body;
        // The monster's own material, "Alien" plus n, is both the body's material and the AI's
        // ActualMaterial.
        ai.ActualMaterial = body.sharedMaterial = Mat("Alien" + n);
        body.gameObject.AddComponent<VisibilityCall>().monsterAI = ai;
        AttackMethods attack = m.AddComponent<AttackMethods>();
        attack.MyMonsterType = (AttackMethods.MonsterType)(n - 1);
        attack.monsterWeapons_04 = new MonsterWeapons_04 { RightFinger = Obj("RightFinger", m.transform, new Vector3(0.5f, 0, 1)).transform };
        ai.MyDeathBurstLinker = Obj("DeathBurst", m.transform);
        ai.MyDeathBurstLinker.AddComponent<AudioSource>().clip = Sound("Burst");
        ai.MyDeathBurstLinker.AddComponent<DeathBurstLinker>().MyParent = m.transform;
        // The death burst child carries its own sound and a link back to the monster. It starts
        // hidden.
        ai.MyDeathBurstLinker.SetActive(false);
        return m;
    }
}
