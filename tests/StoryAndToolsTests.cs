// Story, effect and tool components of the Tools scene, and saved data.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryAndToolsTests : GameTest
{
    /// <summary>
    /// Compares by the length of the difference vector, 0.01 by default, so small float drift
    /// passes.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
    }

    // Starts a new run and returns what it printed in its first frame.
    string Run(string scene)
    {
        // Marks the current end of Output so that only the new run's text is returned.
        int from = Output.ToString().Length;
        Start(scene);
        return Output.ToString().Substring(from);
    }

    // Changes a saved value in the prefs file, as someone editing it by hand would.
    void EditSaved(string key)
    {
        // Prefs file lines are tab-separated, with the key in column 1 and the value in column 2.
        // The line for the key must exist, since First throws otherwise, and its value must be at
        // least 11 characters long.
        string[][] lines = File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).ToArray();
        string[] line = lines.First(p => p[1] == key);
        // Swaps character 10 between A and B, so the value changes while its length stays the
        // same.
        line[2] = line[2].Substring(0, 10) + (line[2][10] == 'A' ? 'B' : 'A') + line[2].Substring(11);
        File.WriteAllLines(PrefsFile, lines.Select(p => string.Join("\t", p)));
    }

    [Theory]
    [InlineData(true, "MainGameScene")]
    [InlineData(false, "MainMenuScreen")]
    public void StoryShotsFollowOnTheirTimersAndLeadOn(bool fromPlay, string next)
    {
        Start("StoryLine");
        MainStoryPlayController.toLoadMainScene = fromPlay;
        GameObject[] shots = MainStoryPlayController.SceneSeries;
        // The shots switch on timers: the first by 3.5 s, the second by 6.5 s, the third by 16.5
        // s.
        Host.Wait(3.5f);
        Assert.Equal(new[] { true, false, false }, shots.Select(s => s.activeSelf));
        Host.Wait(3f);
        Assert.Equal(new[] { false, true, false }, shots.Select(s => s.activeSelf));
        // By this point the first probe is past z 50, and the camera looks straight at it, within
        // 0.1 degrees.
        Transform probe = shots[1].GetComponent<SpaceshipLeavingTheirPlanet>().probes[0], cam = Camera.main.transform;
        Assert.True(probe.position.z > 50f);
        Assert.True(Vector3.Angle(cam.forward, probe.position - cam.position) < 0.1f);
        Host.Wait(10f);
        Assert.Equal(new[] { false, false, true }, shots.Select(s => s.activeSelf));
        Scene3 scene3 = shots[2].GetComponent<Scene3>();
        Assert.Same(scene3.StarSkyBox, RenderSettings.skybox);
        Host.Wait(3.5f);
        Assert.True(scene3.wormHole.activeSelf);
        // The worm hole texture has already scrolled past an offset of 0.4, while the monster
        // group is still hidden.
        Assert.True(scene3.wormHole.renderer.sharedMaterial.mainTextureOffset.y > 0.4f);
        Assert.False(scene3.MonsterGroup.activeSelf);
        Host.Wait(10f);
        Near(new Vector3(68.77206f, 5.284364f, -265.5377f), cam.position);
        Assert.True(Find<Animation>("Monster").IsPlaying("attack1"));
        // After 39 s the scene is still StoryLine. It leaves within up to 60 frames of 1/30 s, and
        // the flag then decides the next scene.
        Host.Wait(9f);
        Assert.Equal("StoryLine", Application.loadedLevelName);
        for (int i = 0; i < 60 && Application.loadedLevelName == "StoryLine"; i++) Host.Wait(1 / 30f);
        Assert.Equal("LoadingScreen", Application.loadedLevelName);
        Host.Wait(1f);
        Assert.Equal(next, Application.loadedLevelName);
    }

    [Fact]
    public void EffectsAnimateFollowTheirTargetsAndCleanUp()
    {
        Start("Tools");
        Host.Wait(1f);
        float t = Time.time, shown = t - 1 / 30f;
        // Alpha ping-pongs between 0.2 and 1.0: PingPong(t, 0.8) + 0.2.
        Assert.Equal(Mathf.PingPong(t, 0.8f) + 0.2f, Find<AlphaAnimate>("AlphaAnimate").MyMaterial.color.a, 3);
        Assert.Equal(t, Find<Renderer>("OffsetAnimation").sharedMaterial.mainTextureOffset.x, 3);
        // The rotations are checked against the previous frame's time (t - 1/30), at 10 and 40
        // degrees per second.
        Assert.Equal(10f * shown, Find<Transform>("RotationAnimation").eulerAngles.y, 1);
        Assert.Equal(40f * shown, Find<Transform>("Spinner").eulerAngles.y, 1);
        // The camera orbits the point (20, 0, 0) at radius 5, turning 30 degrees per second away
        // from the +x axis.
        Vector3 orbit = Find<Transform>("RotateCamera").position - new Vector3(20, 0, 0);
        Assert.Equal(5f, orbit.magnitude, 2);
        Assert.Equal(30f * t, Vector3.Angle(Vector3.right, orbit), 1);
        Assert.NotEqual(0f, Find<Transform>("RandomDir").eulerAngles.y);
        Assert.True(GameObject.Find("HitSparks").activeSelf);
        Assert.False(Find<AlienHitParticleActivate>("AlienHit").enabled);
        Near(new Vector3(3, 2, 0), Find<Transform>("MuzzleFlash").position);
        ParticleSystem sparks = Find<ParticleSystem>("Sparks");
        Assert.True(sparks.enableEmission);
        // After another second the sparks object is destroyed, so its Unity null check is false,
        // and the explosion is gone.
        Host.Wait(1f);
        Assert.False(sparks);
        Assert.Null(GameObject.Find("Explosion"));
    }

    [Fact]
    public void OffScreenScriptsPauseAndFarPhysicsSleeps()
    {
        Start("Tools");
        CFX2_AutoRotate spinner = Find<CFX2_AutoRotate>("Spinner");
        DisableScriptOnVisibilityReferenced culler = spinner.GetComponent<DisableScriptOnVisibilityReferenced>();
        Receiver receiver = Find<Receiver>("Receiver");
        Assert.Same(receiver, Find<Executer>("Executer").reci);
        var seen = new List<bool>();
        receiver.reciverVisible += seen.Add;
        Assert.True(spinner.enabled && culler.enabled);
        Transform cam = Camera.main.transform;
        // Turning the camera 180 degrees hides the spinner. Both the spinner and its culler are
        // disabled, and the rotation stays frozen until the camera turns back.
        cam.Rotate(0, 180, 0);
        Host.Wait(0.1f);
        Assert.False(spinner.enabled || culler.enabled);
        float y = spinner.transform.eulerAngles.y;
        Host.Wait(0.5f);
        Assert.Equal(y, spinner.transform.eulerAngles.y);
        cam.Rotate(0, 180, 0);
        Host.Wait(0.1f);
        Assert.True(spinner.enabled && culler.enabled);
        // The receiver's visibility event fired false, then true.
        Assert.Equal(new[] { false, true }, seen);

        Rigidbody body = Find<Rigidbody>("FarBody");
        // After 3 s the far body has its collider off and is kinematic. Moving the camera to z 25
        // wakes it within 0.7 s.
        Host.Wait(3f);
        Assert.False(body.collider.enabled);
        Assert.True(body.isKinematic);
        cam.position = new Vector3(0, 1, 25);
        Host.Wait(0.7f);
        Assert.True(body.collider.enabled);
        Assert.False(body.isKinematic);
        Assert.Contains("StaticRoot (StaticBatchAtRunTime),StaticRoot", Output.ToString());
    }

    [Fact]
    public void CameraAndButtonsFitAWideScreen()
    {
        // At a width of 1366 the stretch is 1366 / 768 / (4 / 3) ≈ 1.334, and the button x is 6 ×
        // 1.334 + 0.334 ≈ 8.34. Both the aspect changer and the button script are gone or disabled
        // once applied. The finally block restores a width of 1024.
        Screen.width = 1366;
        try
        {
            Start("Tools");
            Camera wide = Find<Camera>("WideCamera");
            Assert.Equal(1.5f, wide.aspect);
            Assert.Null(wide.GetComponent<CameraAspectChanger>());
            float stretch = 1366f / 768 / (4f / 3);
            Assert.Equal(6 * stretch + (stretch - 1), Find<Transform>("Button").localPosition.x, 3);
            Assert.False(Find<RespositionButtonByScreen>("Button").enabled);
        }
        finally { Screen.width = 1024; }
    }

    [Fact]
    public void TexturesAreChosenAndSkinnedMeshesCombined()
    {
        Start("Tools");
        TextureLoader loader = Find<TextureLoader>("CharacterSkin");
        Texture2D chosen = loader.CharacterTextures[2];
        MenuScreenGUI.TextureIndex = 2;
        // SetSelectedTexture reads MenuScreenGUI.TextureIndex and nulls every other entry of the
        // array.
        loader.SetSelectedTexture();
        Assert.Same(chosen, loader.renderer.sharedMaterial.mainTexture);
        Assert.Equal(new[] { null, null, chosen, null }, loader.CharacterTextures);

        EachMonsterTextureManager monster = Find<EachMonsterTextureManager>("Monster");
        List<Texture2D> third = Find<MonstersTexturesHolder>("MonsterTextures").Monster_3TextureList;
        // Index 3 of the third monster list is applied. Randomize then picks from that same list.
        monster.ChangeTextureSpecified(3);
        Assert.Same(third[3], monster.myRenderer.material.mainTexture);
        monster.ChangeTextureRandomize();
        Assert.Contains(monster.myRenderer.material.mainTexture as Texture2D, third);

        // The character stands away from the origin, and its head has no texture but keeps its own atlas place.
        Host.Wait(0.1f);
        SkinnedMeshRenderer combined = Find<SkinnedMeshRenderer>("Character");
        // The bind pose maps vertex 4 to the origin. The six vertices are split three per bone.
        Near(Vector3.zero, combined.sharedMesh.bindposes[1].MultiplyPoint3x4(combined.sharedMesh.vertices[4]));
        Assert.Single(combined.GetComponentsInChildren<SkinnedMeshRenderer>());
        Assert.Equal(new[] { "Spine", "Neck" }, combined.bones.Select(b => b.name));
        Assert.Equal(6, combined.sharedMesh.vertexCount);
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, combined.sharedMesh.boneWeights.Select(w => w.boneIndex0));
        Assert.Equal(new Vector2(0.5f, 1f), combined.sharedMesh.uv[1]);
        Assert.Equal(new Vector2(0.5f, 0f), combined.sharedMesh.uv[3]);
        Assert.Equal(new Vector2(1f, 1f), combined.sharedMesh.uv[4]);
    }

    [Fact]
    public void LevelDataRebuildsObjectsAndScanListsColliders()
    {
        Start("Tools");
        // Two crate clones are rebuilt with their stored transform and lightmap data. The second
        // one has no lightmap, with index -1.
        LevelObjectData[] built = Engine.All<LevelObjectData>().Where(d => d.name == "Crate(Clone)").ToArray();
        Assert.Equal(2, built.Length);
        Near(new Vector3(1, 0, 5), built[0].transform.position);
        Near(new Vector3(0, 90, 0), built[0].transform.eulerAngles);
        Near(new Vector3(2, 2, 2), built[0].transform.localScale);
        Assert.Equal(1, built[0].renderer.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0, 0), built[0].renderer.lightmapTilingOffset);
        Near(new Vector3(-3, 0, 5), built[1].transform.position);
        Assert.Equal(-1, built[1].renderer.lightmapIndex);

        GetColliderList scan = Find<GetColliderList>("Colliders");
        // The scan lists only Part1 and Part2, and toScan reads false afterwards.
        scan.SendMessage("OnDrawGizmosSelected");
        Assert.Equal(new[] { "Part1", "Part2" }, scan.ColliderList.Select(g => g.name));
        Assert.False(scan.toScan);
    }

    [Theory]
    [InlineData(true, 1.5f, -2f, 3.25f, 0f, 90f, 0f, 2f)]
    [InlineData(false, -7f, 0.1f, 0f, 10f, 200f, 30f, 0.5f)]
    public void LevelLineParsesBackIntoObjectData(bool withRenderer, float x, float y, float z, float ex, float ey, float ez, float scale)
    {
        Start("Tools");
        // Under German culture the decimal separator is a comma, yet the round trip is exact.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        LevelObjectData data = withRenderer ? Find<LevelObjectData>("Crate") : new GameObject("Plain").AddComponent<LevelObjectData>();
        data.ID = "Crate";
        data.transform.position = new Vector3(x, y, z);
        data.transform.eulerAngles = new Vector3(ex, ey, ez);
        data.transform.localScale = Vector3.one * scale;
        if (withRenderer) { data.renderer.lightmapIndex = 3; data.renderer.lightmapTilingOffset = new Vector4(0.25f, 0.5f, 0.125f, 0.75f); }

        // Without a renderer, the parsed line has lightmap index -1 and a zero offset. Scale is
        // compared with lossyScale.
        ObjectData parsed = new ObjectData(data.GenerateLevelDataForCurrentObject());
        Assert.Equal("Crate", parsed.ID);
        Assert.Equal(data.transform.position, parsed.Position);
        Assert.Equal(data.transform.eulerAngles, parsed.Eulers);
        Assert.Equal(data.transform.lossyScale, parsed.Scale);
        Assert.Equal(withRenderer ? 3 : -1, parsed.LightMapIndex);
        Assert.Equal(withRenderer ? new Vector4(0.25f, 0.5f, 0.125f, 0.75f) : Vector4.zero, parsed.LightMapOffset);
    }

    // The Test trial: a first run writes, the next reads back, an edited value is reported as tampered.
    [Fact]
    public void EncryptedPrefsReadBackAndReportTampering()
    {
        // A first run prints no read-back lines. The second reads all three values back. After
        // IntKey is edited, only the int is reported as tampered, and the other two still read.
        Assert.DoesNotContain(" : ", Run("Tools"));
        string read = Run("Tools");
        Assert.Contains("String : In the end", read);
        Assert.Contains("Int : 534", read);
        Assert.Contains("Float : 14.678", read);
        EditSaved("IntKey");
        read = Run("Tools");
        Assert.Contains("Int Tampered", read);
        Assert.Equal(2, new[] { "String : In the end", "Int : 534", "Float : 14.678" }.Count(read.Contains));
    }

    [Fact]
    public void KeyLReloadsTheSceneAndTheCubeSurvives()
    {
        Start("DontDestroy");
        GameObject cube = GameObject.Find("Cube");
        Assert.Equal(Vector3.up, cube.transform.position);
        // L reloads the scene. The original cube is kept, only one mesh renderer remains, and the
        // cube's position resets to zero.
        Host.Key(KeyCode.L);
        Assert.Contains("Old Object Loaded..", Output.ToString());
        Assert.Same(cube, GameObject.Find("Cube"));
        Assert.Single(Engine.All<MeshRenderer>());
        Assert.Equal(Vector3.zero, cube.transform.position);
    }

    [Fact]
    public void ReflectionPathAndCurveJumpTraceTheirWays()
    {
        Start("Tools");
        Host.Wait(3.1f);
        Vector3[] path = Find<LineRenderer>("ReflectionPath").positions;
        // The path stays at y 50 and alternates x between ±3.5, with z advancing by 7 per bounce.
        Assert.Equal(4, path.Length);
        Near(new Vector3(0, 50, 0), path[0]);
        Near(new Vector3(3.5f, 50, 3.5f), path[1]);
        Near(new Vector3(-3.5f, 50, 10.5f), path[2]);
        Near(new Vector3(3.5f, 50, 17.5f), path[3]);

        CurveTheory jump = Find<CurveTheory>("CurveTheory");
        // The jump ends grounded near (-18, 0.5, 0), at its destination, within 0.15.
        Assert.True(jump.characterContrlr.isGrounded);
        Near(new Vector3(-18, 0.5f, 0), jump.transform.position, 0.15f);
        Near(jump.Dest.position, jump.transform.position, 0.15f);
    }

    [Fact]
    public void SavedDataSurvivesARestartAndEditsReadAsTampered()
    {
        Start("Tools");
        Coins coins = new Coins();
        Assert.Equal(2000, coins.TotalCoins);
        // 2000 + 500 = 2500 is saved, and the time-wrap default reads 0 while the graviton default
        // is 5.
        coins.AddCoins(500);
        coins.SaveCoinsData();
        WeaponsData weapons = new WeaponsData();
        Assert.Equal(5, weapons.GravitonAvailable);
        weapons.UnlockAllLevels();
        weapons.TimeWrapAvailable = 9;
        weapons.SaveWeaponsData();
        Assert.True(new ScoreGroup(ScoreGroup.AreaCode.Area2).SaveIfHighScore(1234));

        Start("Tools");
        Assert.Equal(2500, new Coins().TotalCoins);
        weapons = new WeaponsData();
        Assert.True(weapons.isAllLevelUnlocked);
        Assert.Equal(9, weapons.TimeWrapAvailable);
        Assert.Equal(1234, ScoreGroup.GetTotalScore());

        // After each of these four keys is edited, reads fall back to the defaults: 2000 coins,
        // levels locked, and 0 for both the time wraps and the score.
        foreach (string key in new[] { "ElteTix2", "ElteTixKey-63476", "ElteTixKey-79", "Area2_ElteTix1" }) EditSaved(key);
        Start("Tools");
        Assert.Equal(2000, new Coins().TotalCoins);
        weapons = new WeaponsData();
        Assert.False(weapons.isAllLevelUnlocked);
        Assert.Equal(0, weapons.TimeWrapAvailable);
        Assert.Equal(0, new ScoreGroup(ScoreGroup.AreaCode.Area2).HighestScore);
    }
}
