// The game scene's jobs and its rules: scores, pools, monster damage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Kind = TheGamePoolManager.PoolPropertyIndex;
using Hit = DamageManager.DamageType;

/// <summary>
/// Each test builds on the base class's reset of statics, prefs and random seed. Most of them load
/// MainGameScene, drive it through Host input, advance game time with Host.Wait, and then assert on
/// live scene objects.
/// </summary>
public class GameTests : GameTest
{
    /// <summary>
    /// Reads the static field on each access, so after a scene reload it gives whatever player that
    /// field holds by then.
    /// </summary>
    static Transform Player { get { return MonsterAIParametersAndCommunication.MainPlayer; } }
    static UniversalLinker Linker { get { return UniversalLinker.Instance; } }
    /// <summary>
    /// Tests treat positions[1] of this line as the end point of the last shot, for example the
    /// near face of a barrel or a point near a monster.
    /// </summary>
    static LineRenderer Beam { get { return MonsterAIParametersAndCommunication.thunderMatAnimator.myLineRenderer; } }

    /// <summary>
    /// Start puts every static back to its start-up value but keeps the prefs file, so purchases
    /// and scores saved earlier in the test still apply.
    /// </summary>
    void Level(float seconds)
    {
        Start("MainGameScene");
        Host.Wait(seconds);
    }

    static void WaitUntil(Func<bool> done, float seconds)
    {
        // Checks the condition before each frame and stops at the first true result or after the
        // given time. On timeout it returns without failing, so the assertion that follows reports
        // the problem.
        for (float t = 0; t < seconds && !done(); t += Engine.FrameTime) Host.Wait(Engine.FrameTime);
    }

    // A level six seconds in, past the first wake-up the pool queued for its own copies, with no flood: the area counts
    // as full, so only the tests' monsters come.
    void QuietLevel()
    {
        Level(1);
        // Set after the first second. FloodSendsMonstersWhileTheShipIsParked never sees more than
        // five monsters at once, so a count of five makes the flood hold back.
        FloodCreationAndManager.NumberOfMonstersInArea = 5;
        // One second plus 5.3 gives 6.3 seconds of game time, which is past the six-second
        // wake-up.
        Host.Wait(5.3f);
    }

    static List<GameObject> Pool(Kind kind)
    {
        // Reads the private static array of lists by reflection and returns the list object
        // itself. Callers that keep it see later takes and returns, as
        // PoolHandsOutCopiesAndTakesThemBack does.
        var pools = (List<GameObject>[])typeof(TheGamePoolManager).GetField("Pool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return pools[(int)kind];
    }

    /// <summary>
    /// Matches the exact name, so a copy named "X(Clone)" does not count as "X".
    /// </summary>
    static bool Active(string name) { return Engine.All<Transform>().Any(t => t.name == name); }

    /// <summary>
    /// Shared by Monster and WaitAwake and holds only the most recently taken monster's time. After
    /// two calls, WaitAwake waits for the later of the two.
    /// </summary>
    static float wakeAt;

    // A monster taken from its pool on the ground by the player, as the flood does; it wakes six seconds later.
    static MonsterAI Monster(Kind kind, float x, float z)
    {
        // Six seconds plus a small margin, so that WaitAwake ends just after the monster wakes.
        wakeAt = Time.time + 6.05f;
        // Passing true would return the object already active. Here it is positioned first and
        // only then activated.
        GameObject m = TheGamePoolManager.GetObjectFromPool((int)kind, false);
        // The offsets are relative to the player on x and z. A height of 1 matches the player's
        // own height, as checked in LevelStartBuildsTheChosenAreaOnceAndKeepsIt.
        m.transform.position = new Vector3(Player.position.x + x, 1, Player.position.z + z);
        m.SetActive(true);
        return m.GetComponent<MonsterAI>();
    }

    /// <summary>
    /// Waits only the part of the wake-up time still left.
    /// </summary>
    static void WaitAwake() { Host.Wait(wakeAt - Time.time); }

    // Turns the player towards a point with a swipe (about 0.339 degrees a pixel).
    static void AimAt(Vector3 target)
    {
        // Atan2 with (x, z) gives a yaw measured from +z towards +x, the same convention as the y
        // Euler angle.
        Vector3 d = target - Player.position;
        // DeltaAngle gives the shortest signed turn, between -180 and 180. For example, facing 0
        // with a target straight along +x: 90 / 0.338542 ≈ 265.8 pixels to the right.
        Host.Swipe(Mathf.DeltaAngle(Player.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg) / 0.338542f, 0);
    }

    static void Damage(MonsterAI m, Hit type)
    {
        // Goes through the same message name the game uses, with a hit running from the player's
        // position to the monster's.
        m.SendMessage("AquireDamage", new DamageManager(Player.position, m.transform.position, type));
    }

    // Records every clip that played on its object.
    class ClipSpy : MonoBehaviour
    {
        /// <summary>
        /// A set, so a clip seen on many frames is stored once.
        /// </summary>
        public HashSet<string> Seen = new HashSet<string>();
        /// <summary>
        /// Runs after the frame's animation step. It records only clips still enabled at that
        /// point, so a clip that starts and ends within one frame is missed.
        /// </summary>
        void LateUpdate() { foreach (AnimationState s in animation) if (s.enabled) Seen.Add(s.name); }
    }

    [Fact]
    public void LevelStartBuildsTheChosenAreaOnceAndKeepsIt()
    {
        // These statics stand for the menu's choice. Start would put them back to their start-up
        // values, so the scene is started directly instead.
        MenuScreenGUI.isRedirectedFromMainScreen = true;
        MenuScreenGUI.plrType = MonsterAIParametersAndCommunication.PlayerType.MALE;
        Host.Start("MainGameScene", PrefsFile); // as Start does, but keeping the menu's choice
        // Set before the first wait so that the area built later is number 3.
        Constants.Instance.AreaLoaded = 3;
        Host.Wait(1);
        // One second in, the preloader is still showing and the power buttons are hidden.
        Assert.True(Active("PreLoader"));
        Assert.False(Linker.PowerNumberGUI.activeSelf);
        // By 3.5 seconds the area, the player and the pools are ready.
        Host.Wait(2.5f);
        // Kept to check that a reload reuses the same map.
        GameObject map = Constants.Instance.FullMap;
        Assert.Equal("Area3(Clone)", LoadArea.Instance.map.name);
        Assert.Equal(new Vector3(600, 0, 0), LoadArea.Instance.map.transform.position);
        Assert.Equal("Male", Player.name);
        Assert.Null(GameObject.Find("Female"));
        // The player stands within 21 units of the area's x position of 600.
        Assert.InRange(Player.position.x, 579, 621);
        Assert.Equal(1f, Player.position.y, 3);
        // Each monster pool starts with five copies.
        Assert.Equal(5, Pool(Kind.ALIEN_03).Count);
        Assert.False(Active("PreLoader"));
        Assert.True(Linker.PowerNumberGUI.activeSelf);
        // The starting count of graviton pulses. GravitonPulseSlamsTheMonstersItTouches sees it
        // drop to 4 after one use.
        Assert.Equal("5", Linker.GravitonNumberText.text);

        // Reloads without Start, so the statics survive. The map must be the same object and must
        // not be added a second time.
        Application.LoadLevel("MainGameScene");
        Host.Wait(1);
        Assert.Same(map, Constants.Instance.FullMap);
        Assert.Equal(1, LoadArea.Instance.transform.childCount);
        Assert.Equal("Male", Player.name);
    }

    [Fact]
    public void FloodSendsMonstersWhileTheShipIsParked()
    {
        Level(0.5f);
        SpaceShipMovement ship = (SpaceShipMovement)UnityEngine.Object.FindObjectOfType(typeof(SpaceShipMovement));
        FloodCreationAndManager flood = (FloodCreationAndManager)UnityEngine.Object.FindObjectOfType(typeof(FloodCreationAndManager));
        // Parsed before the culture is switched, so the points serve as a reference.
        Vector3[] points = SpaceShipMovement.StringToVectorArray(ship.TranslationDataofLevel[0]);
        // Points are written and read with '.' decimals on a device whose culture writes ','.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // '$' ends each vector and ',' separates its parts. With de-DE, where ',' is the decimal
        // mark, the numbers must still read as 1.5, 10 and -40.25.
        Assert.Equal(new[] { new Vector3(1.5f, 10, -40.25f) }, SpaceShipMovement.StringToVectorArray("1.5,10,-40.25$"));
        Assert.Equal("1.5,10,-40.25$", SpaceShipMovement.VectorArrayToString(new[] { new Vector3(1.5f, 10, -40.25f) }));
        // Half a second in, the flood has not started.
        Assert.False(flood.enabled);
        // The flood switches on once the ship has parked, which is checked next as being within
        // 3.5 units of one of its waypoints.
        WaitUntil(() => flood.enabled, 10);
        Assert.Contains(points, p => Vector3.Distance(p, ship.transform.position) < 3.5f);
        // The first monster appears with the teleport effect, within six units of the creation
        // point, and is counted in the area.
        WaitUntil(() => Engine.All<MonsterAI>().Any(), 5);
        Assert.True(Active("FloodTeleport"));
        Assert.Equal(1, FloodCreationAndManager.NumberOfMonstersInArea);
        Assert.InRange(Vector3.Distance(Engine.All<MonsterAI>().Single().transform.position, GameObject.Find("CreationPoint").transform.position), 0, 6);

        // Over 1800 frames this tracks three things: the peak number of monsters, the distinct
        // ship targets seen while it is parked, and the frames where the player lands on a
        // waypoint.
        int most = 0, moves = 0;
        var parked = new HashSet<Vector3>();
        Vector3 at = Player.position;
        for (int frame = 0; frame < 60 * 30; frame++)
        {
            Host.Wait(Engine.FrameTime);
            most = Math.Max(most, Engine.All<MonsterAI>().Count());
            if (!ship.enabled) parked.Add(ship.TargetLocation);
            // Uses exact float equality, so it counts only when the player is placed exactly on a
            // point's x and z.
            if (Player.position.x != at.x && points.Any(p => p.x == Player.position.x && p.z == Player.position.z)) moves++;
            at = Player.position;
        }
        // The peak is exactly five, the area's limit.
        Assert.Equal(5, most);
        Assert.True(parked.Count >= 2);
        Assert.True(moves >= 1);
    }

    [Fact]
    public void StickMovesAndSwipeAims()
    {
        // By 3.5 seconds the level is built.
        Level(3.5f);
        ClipSpy spy = Player.gameObject.AddComponent<ClipSpy>();
        Vector3 start = Player.position;
        // A full push forward for one second moves the player 19 to 22.5 units along z and leaves
        // x unchanged.
        Host.Stick(0, 100, 1);
        Assert.InRange(Player.position.z - start.z, 19, 22.5f);
        Assert.Equal(start.x, Player.position.x, 3);
        // Half a second backwards and half a second right, so the spy sees the walk-back and
        // strafe clips.
        Host.Stick(0, -100, 0.5f);
        Host.Stick(100, 0, 0.5f);
        Assert.Contains("run02", spy.Seen);
        Assert.Contains("walk-back", spy.Seen);
        Assert.Contains("strafe-right", spy.Seen);
        // After the stick is released, the player idles and the thumb graphic is hidden.
        Assert.True(Player.animation.IsPlaying("idle02"));
        Assert.False(Find<GUITexture>("Movement_ThumbTexture").enabled);

        // Turn 100 degrees and back: the clips hold the spine, so the gun still hits the barrel ahead.
        foreach (float dx in new[] { 296f, -148f, -148f }) Host.Swipe(dx, 0);
        // The barrel closest to the player along x.
        GameObject barrel = Engine.All<BarrelHealthAndDestruction>().OrderBy(b => Mathf.Abs(b.transform.position.x - Player.position.x)).First().gameObject;
        AimAt(barrel.transform.position);
        // A 0.2-second hold fires enough to destroy the barrel.
        Host.Hold("Shoot_Texture", 0.2f);
        Assert.False(barrel.activeSelf);

        // Resets the yaw to 0. The 100-pixel swipe then turns 100 × 0.338542 ≈ 33.85 degrees. The
        // 50 pixels of vertical drag tilt the gun to about 337, which is -23 wrapped into 0–360.
        AimAt(Player.position + Vector3.forward);
        Host.Swipe(100, 50);
        Assert.InRange(Player.eulerAngles.y, 33.5f, 34.2f);
        Assert.InRange(GameObject.Find("BulletSpawnDirection").transform.localEulerAngles.x, 336.5f, 337.8f);

        // A shooting finger that drifts to the left half and lifts there stops the shots and leaves the joystick alone.
        Touch T(int finger, Vector2 at, TouchPhase phase) { return new Touch { fingerId = finger, position = at, phase = phase }; }
        // Finger 0 holds the joystick and finger 1 starts on the shoot button. Both then move to
        // the left half.
        Vector2 stick = new Vector2(200, 280), left = new Vector2(300, 300);
        Input.SetTouches(T(0, new Vector2(200, 200), TouchPhase.Began), T(1, Host.Locate("Shoot_Texture").Value, TouchPhase.Began));
        Host.Wait(Engine.FrameTime);
        Input.SetTouches(T(0, stick, TouchPhase.Moved), T(1, left, TouchPhase.Moved));
        Host.Wait(Engine.FrameTime);
        // Finger 1 lifts while finger 0 is still held, so shooting must stop while the joystick
        // thumb stays shown.
        Input.SetTouches(T(0, stick, TouchPhase.Stationary), T(1, left, TouchPhase.Ended));
        Host.Wait(Engine.FrameTime);
        Assert.False(PlayerController.Instance.currentPlayerProperties.joyStick.GetShooting());
        Assert.True(Find<GUITexture>("Movement_ThumbTexture").enabled);
        // Releasing finger 0 and then clearing the touch list keeps the following steps free of
        // leftover touches.
        Input.SetTouches(T(0, stick, TouchPhase.Ended));
        Host.Wait(Engine.FrameTime);
        Input.SetTouches();

        // The camera may turn up to 30 degrees left of the aim.
        Transform cam = Engine.All<CrossHairAlignmentManager>().Single().mainCameraTransform;
        // A local yaw of 340 is 20 degrees to the left, inside the 30-degree allowance, so one
        // frame later it is left where it is.
        cam.localEulerAngles = new Vector3(cam.localEulerAngles.x, 340, 0);
        Host.Wait(Engine.FrameTime);
        Assert.InRange(cam.localEulerAngles.y, 339, 341);
    }

    [Fact]
    public void ShotsHitTheBarrelTheWallAndTheMonster()
    {
        // No flood monsters arrive, so the only monster is the one the test takes.
        QuietLevel();
        // The barrel straight ahead of the player's first place, in view from the frame the area was built.
        GameObject barrel = Engine.All<BarrelHealthAndDestruction>().First(b => Mathf.Abs(b.transform.position.x - LoadArea.Instance.map.transform.position.x) < 1).gameObject;
        AimAt(barrel.transform.position);
        Host.Hold("Shoot_Texture", 0.2f);
        Assert.False(barrel.activeSelf);
        // Destroyed barrels are recorded in the area's list.
        Assert.Contains(barrel, LoadArea.Instance.ListOfDestructedBarrels);
        // The shot ends half a unit short of the barrel's centre.
        Assert.Equal(barrel.transform.position.z - 0.5f, Beam.positions[1].z, 3);
        Assert.True(Active("BarrelDebris"));

        // With the barrel gone, the next shot reaches the wall behind it and leaves a single
        // bullet hole at z 59.49.
        Host.Wait(0.3f);
        Host.Hold("Shoot_Texture", 0.2f);
        GameObject hole = Engine.All<BulletHoleDestruction>().Single().gameObject;
        Assert.Equal(59.49f, hole.transform.position.z, 2);

        // Placed 2.5 units ahead. The first hit takes 50 health and leaves it more than 8 units
        // ahead of the player.
        MonsterAI m = Monster(Kind.ALIEN_03, 0, 2.5f);
        WaitAwake();
        float full = m.MaxHealth;
        Host.Hold("Shoot_Texture", 0.2f);
        Assert.True(Player.animation.IsPlaying("attack04"));
        WaitUntil(() => m.CurrentHealth < full, 5);
        Assert.Equal(full - 50, m.CurrentHealth);
        Assert.True(m.transform.position.z - Player.position.z > 8);
        // An aimed shot takes another 25, for 75 in all, and the beam ends within 1.5 units of the
        // monster.
        AimAt(m.transform.position);
        Host.Hold("Shoot_Texture", 0.2f);
        Assert.Equal(full - 75, m.CurrentHealth);
        Assert.InRange(Vector3.Distance(Beam.positions[1], m.transform.position), 0, 1.5f);
        // By then the bullet hole has been deactivated and returned to its pool.
        Assert.False(hole.activeSelf);
        Assert.Contains(hole, Pool(Kind.BULLETHOLE));
    }

    [Fact]
    public void DeadMonstersScoreAndGoBackToTheirPool()
    {
        QuietLevel();
        // wakeAt now belongs to the second monster, so WaitAwake covers both.
        MonsterAI shot = Monster(Kind.ALIEN_05, -5, 10), blasted = Monster(Kind.ALIEN_06, 5, 10);
        WaitAwake();
        while (shot.CurrentHealth > 0) Damage(shot, Hit.NORMALBULLET);
        // A dying monster plays its death clip and is tagged IGNORE.
        Assert.True(shot.animation.IsPlaying("death"));
        Assert.Equal("IGNORE", shot.tag);
        // 3.1 seconds later it is back in its pool and its death burst is showing. The score
        // gained is its max health truncated to an int.
        Host.Wait(3.1f);
        Assert.False(shot.gameObject.activeSelf);
        Assert.Contains(shot.gameObject, Pool(Kind.ALIEN_05));
        Assert.True(shot.MyDeathBurstLinker.activeSelf);
        Assert.Equal((int)shot.MaxHealth, GameOverAndScore.Instance.CurrentLevelScore);
        Assert.Equal(1, GameOverAndScore.Instance.EnemiesKilled);

        // The energy blast freezes the monster instead: its script is disabled, its material is
        // swapped and its animation stops. It then leaves 3.1 seconds later like the first one.
        Damage(blasted, Hit.ENERYBLAST);
        WaitUntil(() => !blasted.enabled, 5);
        Assert.Same(MonsterAIParametersAndCommunication.FrozenGreenAlienMat, blasted.rendererHolder.sharedMaterial);
        Assert.False(blasted.animation.isPlaying);
        Host.Wait(3.1f);
        Assert.False(blasted.gameObject.activeSelf);
        Assert.Equal(2, GameOverAndScore.Instance.EnemiesKilled);
        // Each max health is truncated separately before the two are added.
        Assert.Equal((int)shot.MaxHealth + (int)blasted.MaxHealth, GameOverAndScore.Instance.CurrentLevelScore);
    }

    [Fact]
    public void ChangeWeaponCyclesTheUnlockedGuns()
    {
        // Started once so Constants exists for buying. Level starts the scene again and resets
        // statics, so the purchases reach the level only through the prefs file, which Start
        // keeps.
        Start("MainGameScene");
        Constants.Instance.coinsData.AddCoins(20000);
        foreach (var gun in new[] { WeaponsData.WeaponTypeForMenu.LASER, WeaponsData.WeaponTypeForMenu.PHASER, WeaponsData.WeaponTypeForMenu.BLACKRADION })
            Constants.Instance.weaponsData.Buy(gun);
        Level(3.5f);
        // The tap order is Photon, Laser, Phaser, Black Radion, and then back to Photon.
        Host.Tap("ChangeWeapon");
        Assert.Equal("Laser Gun", Linker.CurrentWeaponText.text);
        Assert.Same(Linker.Bullet_LaserProp, Linker.currentWeaponProperty);
        Assert.Same(Linker.Bullet_LaserProp.audioClip, Linker.ShootingAudioSource.clip);
        Assert.Equal(0.1f, Beam.startWidth);
        Assert.Equal(0.2f, Linker.mainPlrWpnAndFnctns.VisibilityTimer);

        Host.Tap("ChangeWeapon");
        Assert.Equal("Phaser Gun", Linker.CurrentWeaponText.text);
        // A phaser shot starts a reload. Player control is off and the reload text shows, and
        // about 1.4 seconds later both are back to normal.
        Host.Hold("Shoot_Texture", 0.2f);
        ReloadDuringPhaserGunShoot reload = Find<ReloadDuringPhaserGunShoot>("PlayerController");
        Assert.True(reload.enabled);
        Assert.True(Active("ReloadingText"));
        Assert.False(PlayerController.Instance.enabled);
        Host.Wait(0.8f);
        Assert.True(Player.animation.IsPlaying("reload"));
        Host.Wait(0.6f);
        Assert.False(reload.enabled);
        Assert.False(Active("ReloadingText"));
        Assert.True(PlayerController.Instance.enabled);

        Host.Tap("ChangeWeapon");
        Assert.Equal("Black Radion Gun", Linker.CurrentWeaponText.text);
        // The black radion effect appears at the shot's end point and ends within two seconds.
        Host.Hold("Shoot_Texture", 0.2f);
        Assert.True(Linker.BlackRadiationObject.activeSelf);
        Assert.Equal(Beam.positions[1], Linker.BlackRadiationObject.transform.position);
        Host.Wait(2);
        Host.Tap("ChangeWeapon");
        Assert.Equal("Photon Gun", Linker.CurrentWeaponText.text);
    }

    [Fact]
    public void GravitonPulseSlamsTheMonstersItTouches()
    {
        QuietLevel();
        MonsterAI m = Monster(Kind.ALIEN_07, 0, 5);
        WaitAwake();
        // A pulse uses one of the five charges and plays attack05 with control disabled. It halves
        // the time scale, and when it ends the nearby monster is gone, the scale is back to 1 and
        // control returns.
        Host.Tap("GravitonPulse");
        GroundEnergySlam slam = MonsterAIParametersAndCommunication.grndEngySlam;
        Assert.True(slam.gameObject.activeSelf);
        Assert.Equal("4", Linker.GravitonNumberText.text);
        Assert.True(Player.animation.IsPlaying("attack05"));
        Assert.False(PlayerController.Instance.enabled);
        Host.Wait(0.4f);
        Assert.Equal(0.5f, Time.timeScale);
        WaitUntil(() => !slam.gameObject.activeSelf, 8);
        Assert.False(m.gameObject.activeSelf);
        Assert.True(GameOverAndScore.Instance.EnemiesKilled >= 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerController.Instance.enabled);
    }

    [Fact]
    public void TimeWarpSlowsTheWorldNotThePlayer()
    {
        Level(3.5f);
        // A warp sets the scale to 0.02 and the player's factor and clip speeds to 50, the
        // reciprocal. The player still covers the same 19 to 22.5 units in one second of stick.
        Host.Tap("TimeWrap");
        Assert.Equal(0.02f, Time.timeScale);
        Assert.Equal(50f, PlayerController.relativeTimeFactor);
        Assert.Equal("4", Linker.TimeWrapNumberText.text);
        Assert.All(Player.animation.Cast<AnimationState>(), s => Assert.Equal(50f, s.speed));
        float z = Player.position.z;
        Host.Stick(0, 100, 1);
        Assert.InRange(Player.position.z - z, 19, 22.5f);
        // A second tap ends the warp early.
        Host.Tap("TimeWrap");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, PlayerController.relativeTimeFactor);

        // Left alone, the warp is still on after 29 seconds of waiting and off by 30.5.
        Host.Tap("TimeWrap");
        Assert.Equal("3", Linker.TimeWrapNumberText.text);
        Host.Wait(29);
        Assert.Equal(0.02f, Time.timeScale);
        Host.Wait(1.5f);
        Assert.Equal(1f, Time.timeScale);

        // Replaying from pause during a warp must bring the scale and factor back to 1.
        Host.Tap("TimeWrap");
        Host.Tap("PauseButton");
        Host.Tap("Replay");
        Host.Wait(0.3f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, PlayerController.relativeTimeFactor);
    }

    [Fact]
    public void KnockDownDuringTimeWarpTakesTheUsualRealTime()
    {
        QuietLevel();
        // The monster is not yet awake. Its slam is triggered directly while the warp is on.
        MonsterAI slammer = Monster(Kind.ALIEN_04, 0, 3);
        Host.Tap("TimeWrap");
        slammer.GetComponent<AttackMethods>().monsterWeapons_04.CreateSlamParticleAndDamage();
        // The slam costs 20 health. The player is still down after 2.5 seconds and back in control
        // after 4.5, as without a warp.
        Host.Wait(2.5f);
        Assert.Equal(80f, PlayerController.Instance.currentPlayerProperties.currentHealth);
        Assert.False(PlayerController.Instance.enabled);
        Host.Wait(2);
        Assert.True(PlayerController.Instance.enabled);
    }

    [Fact]
    public void MonstersShootAndSlamKnocksThePlayerDown()
    {
        QuietLevel();
        // Fifteen units ahead. The first bullet is checked on the frame it appears, at the
        // monster's right finger.
        MonsterAI shooter = Monster(Kind.ALIEN_03, 0, 15);
        WaitUntil(() => Engine.All<Transform>().Any(t => t.name == "MonsterBullet"), 40);
        Transform shot = Engine.All<Transform>().First(t => t.name == "MonsterBullet");
        Assert.Equal(shooter.GetComponent<AttackMethods>().monsterWeapons_04.RightFinger.position, shot.position);
        Assert.True(shooter.animation.IsPlaying("attack1") || shooter.animation.IsPlaying("attack2"));
        // Returned to its pool so it stops shooting before the slammer arrives.
        TheGamePoolManager.PutObjectInPool(shooter.gameObject);
        ClipSpy spy = Player.gameObject.AddComponent<ClipSpy>();
        // Three units ahead. Once awake it slams: health drops to 80, the bar scales to 80/100 =
        // 0.8, death02 plays and get-up follows.
        Monster(Kind.ALIEN_04, 0, 3);
        WaitUntil(() => PlayerController.Instance.currentPlayerProperties.currentHealth < 100, 40);
        Assert.Equal(80f, PlayerController.Instance.currentPlayerProperties.currentHealth);
        Assert.Equal(0.8f, GameObject.Find("HealthBarMain").transform.localScale.x, 3);
        Assert.Contains("death02", spy.Seen);
        Host.Wait(0.2f);
        Assert.True(Player.animation.IsPlaying("get-up"));
    }

    [Fact]
    public void PlayerDiesAndTheAreaBestScoreIsSaved()
    {
        QuietLevel();
        // wakeAt is the slammer's, the last monster taken.
        MonsterAI m = Monster(Kind.ALIEN_03, 5, 5);
        Monster(Kind.ALIEN_04, 0, 3);
        WaitAwake();
        // A ground-energy hit kills this monster, giving a score of its max health and one kill.
        Damage(m, Hit.GROUNDENERGY);
        int score = (int)m.MaxHealth;
        PlayerController player = PlayerController.Instance;
        // The slammer knocks the player down until the landings, 20 health each, use it all up.
        WaitUntil(() => !player, 60);
        Assert.Equal(0f, GameObject.Find("HealthBarMain").transform.localScale.x);
        Host.Wait(0.1f);
        Assert.False(player);
        Assert.True(Player.animation.IsPlaying("death01") || Player.animation.IsPlaying("death02"));
        GameOverAndScore over = GameOverAndScore.Instance;
        // The game-over screen shows three seconds after death, with the power buttons hidden.
        Assert.False(over.GameOverScreen.activeSelf);
        Host.Wait(3);
        Assert.True(over.GameOverScreen.activeSelf);
        Assert.False(Linker.PowerNumberGUI.activeSelf);
        Assert.Equal(score.ToString(), over.ScoreText.text);
        Assert.Equal("1", over.KillsText.text);
        // With a fresh prefs file, the run's score is also the best.
        Assert.Equal(score.ToString(), over.BestScoreText.text);
        Host.Tap("Replay");
        Host.Wait(0.3f);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        // Pointing at the file again makes the new ScoreGroup read what was saved. A level started
        // without a menu choice records under Area1.
        PlayerPrefs.FilePath = PrefsFile;
        Assert.Equal(score, new ScoreGroup(ScoreGroup.AreaCode.Area1).HighestScore);
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsWork()
    {
        Level(3.5f);
        // Changed during play, and read back from the file after Resume to show that they were
        // saved.
        Constants.Instance.coinsData.TotalCoins = 1234;
        Constants.Instance.weaponsData.GravitonAvailable = 7;
        // Pausing stops time, shows the pause screen and hides the power buttons.
        Host.Tap("PauseButton");
        GameObject screen = PauseController.Instance.PauseScreenObject;
        Assert.Equal(0f, Time.timeScale);
        Assert.True(screen.activeSelf);
        Assert.False(Linker.PowerNumberGUI.activeSelf);
        Host.Tap("SoundOnOff");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(PauseController.Instance.SoundOff.activeSelf);
        // Tell-a-friend leaves the pause screen up.
        Host.Tap("TellaFriend");
        Assert.True(screen.activeSelf);
        Host.Tap("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(screen.activeSelf);
        Assert.True(Linker.PowerNumberGUI.activeSelf);
        PlayerPrefs.FilePath = PrefsFile;
        Assert.Equal(1234, new Coins().TotalCoins);
        Assert.Equal(7, new WeaponsData().GravitonAvailable);

        // Sending the app to the background and back leaves the game paused.
        Host.AppPause(true);
        Host.AppPause(false);
        Assert.True(screen.activeSelf);
        Host.Tap("Replay");
        Host.Wait(0.3f);
        Assert.Equal("MainGameScene", Application.loadedLevelName);
        // A replay keeps the built map.
        Assert.True(Constants.Instance.FullMap);

        // Home leads to menu screen 0 and LevelScreen to screen 1.
        foreach (var (button, index) in new[] { ("Home", 0), ("LevelScreen", 1) })
        {
            Level(3.5f);
            // Set to another index so the check shows that the button chose the screen.
            CameraMovement.DefaultScreenIndex = 5;
            Host.Tap("PauseButton");
            Host.Tap(button);
            Host.Wait(0.3f);
            Assert.Equal("MainMenuScreen", Application.loadedLevelName);
            Assert.Equal(CameraMovement.Instance.screens[index], CameraMovement.currentScreenAndProperty);
            Assert.Equal(1f, Time.timeScale);
            // Leaving for the menu restores time and removes the map.
            Assert.False(Constants.Instance.FullMap);
        }
    }

    [Fact]
    public void TimeScaleListenersAndOverlayFollowTheScale()
    {
        Level(3.5f);
        AudioSource music = Find<AudioSource>("Music"), gun = Find<AudioSource>("BulletSpawnDirection");
        GameObject overlay = GameObject.Find("CrossHairCamera").transform.Find("SlowMotionScopeGroup").gameObject;
        Assert.False(overlay.activeSelf);
        // At half speed the music and gun pitches follow the time scale and the overlay shows. All
        // of them return when the scale is back to 1.
        Host.Tap("GravitonPulse");
        Host.Wait(0.4f);
        Assert.Equal(0.5f, music.pitch);
        Assert.Equal(0.5f, gun.pitch);
        Assert.True(overlay.activeSelf);
        WaitUntil(() => Time.timeScale == 1f, 8);
        Assert.Equal(1f, music.pitch);
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void ScoreGroupSavesOnlyAStrictlyHigherScore()
    {
        // Used without starting a scene. A fresh file gives a best score of 0.
        PlayerPrefs.FilePath = PrefsFile;
        var area = new ScoreGroup(ScoreGroup.AreaCode.Area2);
        Assert.Equal(0, area.HighestScore);
        Assert.True(area.SaveIfHighScore(300));
        // An equal score is not saved, nor is a lower one.
        Assert.False(area.SaveIfHighScore(300));
        Assert.False(area.SaveIfHighScore(200));
        Assert.Equal(300, area.HighestScore);
        Assert.True(area.SaveIfHighScore(301));
        // Read back from the file. The total is 301 because only Area2 has a score.
        PlayerPrefs.FilePath = PrefsFile;
        Assert.Equal(301, new ScoreGroup(ScoreGroup.AreaCode.Area2).HighestScore);
        Assert.Equal(301, ScoreGroup.GetTotalScore());
    }

    [Fact]
    public void PoolHandsOutCopiesAndTakesThemBack()
    {
        Level(0.5f);
        // The live list, holding the five starting holes.
        List<GameObject> holes = Pool(Kind.BULLETHOLE);
        Assert.Equal(5, holes.Count);
        // Taken active, named without "(Clone)" and removed from the list.
        GameObject a = TheGamePoolManager.GetObjectFromPool((int)Kind.BULLETHOLE, true);
        Assert.True(a.activeSelf);
        Assert.Equal("BulletHole", a.name);
        Assert.DoesNotContain(a, holes);
        // Returning deactivates the object and appends it at the end of the list.
        TheGamePoolManager.PutObjectInPool(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, holes.Last());
        for (int i = 0; i < 5; i++) TheGamePoolManager.GetObjectFromPool((int)Kind.BULLETHOLE, false);
        Assert.Empty(holes);
        // From an empty pool a new copy is made, tagged with its pool index. Returning it grows
        // the pool to one.
        GameObject extra = TheGamePoolManager.GetObjectFromPool((int)Kind.BULLETHOLE, false);
        Assert.Equal(Kind.BULLETHOLE, extra.GetComponent<ObjectProperties>().ListIndex);
        Assert.Empty(holes);
        TheGamePoolManager.PutObjectInPool(extra);
        Assert.Same(extra, holes.Single());
    }

    [Fact]
    public void MonsterDamageDependsOnTheDamageType()
    {
        QuietLevel();
        MonsterAI m = Monster(Kind.ALIEN_03, -5, 15);
        WaitAwake();
        // A single laser hit takes 40 health.
        Damage(m, Hit.LASER);
        Assert.Equal(m.MaxHealth - 40, m.CurrentHealth);
    }
}
