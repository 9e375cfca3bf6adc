/*
 * Builds the story, DontDestroy and Tools scenes from code. StoryLine makes three scene groups,
 * hides them, and hands them in order to MainStoryPlayController. Tools sets out one example of
 * each effect, visibility, texture, level and trial component at its own spot, spread far enough
 * apart on x or y to keep separate. Add, Rend and Skin are the small builders Tools relies on.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static void StoryLine()
    {
        Cam("Main Camera", null, Vector3.zero);
        GameObject scene1 = Obj("Scene1");
        scene1.AddComponent<Scene1>();
        GameObject ship = Obj("SpaceshipLeavingTheirPlanet");
        // The single probe sits 20 units ahead of the ship.
        ship.AddComponent<SpaceshipLeavingTheirPlanet>().probes = new[] { Obj("Probe", ship.transform, new Vector3(0, 0, 20)).transform };
        GameObject scene3 = Obj("Scene3");
        Scene3 s3 = scene3.AddComponent<Scene3>();
        s3.StarSkyBox = Mat("StarSkyBox");
        s3.wormHole = Obj("WormHole", scene3.transform);
        s3.wormHole.AddComponent<MeshRenderer>().sharedMaterial = Mat("WormHole");
        s3.wormHole.AddComponent<WormHoleAnimation>();
        s3.MonsterGroup = Obj("MonsterGroup", scene3.transform);
        GameObject monster = Obj("Monster", s3.MonsterGroup.transform);
        Clips(monster, 1.5f, "attack1");
        monster.AddComponent<MonsterAnimationPlay>();
        // Every group is hidden after its children are set.
        foreach (GameObject go in new[] { scene1, ship, scene3, s3.wormHole, s3.MonsterGroup }) go.SetActive(false);
        MainStoryPlayController story = Obj("StoryController").AddComponent<MainStoryPlayController>();
        story._SceneSeries = new[] { scene1, ship, scene3 };
        story.FirstSceneCameraPosition = new Vector3(0, 1, -10);
    }
    static void DontDestroy()
    {
        Cam("Main Camera", null, new Vector3(0, 1, -10));
        // global:: picks the component type rather than this method of the same name.
        Obj("DontDestroy").AddComponent<global::DontDestroy>();
    }

    static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component
    {
        // With parent null the object is created at the scene root.
        return Obj(name, parent, position).AddComponent<T>();
    }

    static T Rend<T>(string name, Vector3 position, Transform parent = null) where T : Renderer
    {
        T r = Add<T>(name, position, parent);
        // Each renderer gets a material named after its object.
        r.sharedMaterial = Mat(name);
        return r;
    }

    // A triangle skinned to bone 0, with its own texture.
    static SkinnedMeshRenderer Skin(string name, Transform parent, Transform bone)
    {
        SkinnedMeshRenderer r = Rend<SkinnedMeshRenderer>(name, Vector3.zero, parent);
        r.sharedMaterial.mainTexture = Tex(name);
        // The renderer's only bone is the one passed in.
        r.bones = new[] { bone };
        r.sharedMesh = new Mesh
        {
            vertices = new[] { Vector3.zero, Vector3.up, Vector3.right },
            uv = new[] { Vector2.zero, Vector2.one, new Vector2(1, 0) },
            boneWeights = new BoneWeight[3]
        };
        return r;
    }

    static void Tools()
    {
        Cam("Main Camera", null, new Vector3(0, 1, -10));

        // Effects
        Add<AlphaAnimate>("AlphaAnimate", Vector3.zero).MyMaterial = Mat("Alpha");
        // Effect samples run along x: -4, -2, 0 and 2.
        Rend<MeshRenderer>("OffsetAnimation", new Vector3(-4, 0, 0)).gameObject.AddComponent<OffsetAnimation>();
        Rend<MeshRenderer>("RotationAnimation", new Vector3(-2, 0, 0)).gameObject.AddComponent<RotationAnimation>().y = true;
        GameObject spinner = Rend<MeshRenderer>("Spinner", new Vector3(2, 0, 0)).gameObject;
        // Visibility drives the spinner's own auto-rotate script, which is passed in as the
        // referenced one.
        spinner.AddComponent<DisableScriptOnVisibilityReferenced>().referencedScript = spinner.AddComponent<CFX2_AutoRotate>();
        GameObject orbiter = Box("RotateCamera", null, new Vector3(25, 0, 0), Vector3.one);
        orbiter.AddComponent<Rigidbody>();
        // The centre is at x 20 and the body at x 25, so the orbit radius is 5.
        orbiter.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Obj("RotationCenter", null, new Vector3(20, 0, 0)).transform;
        // The orbiting body passes through the alien-hit trigger.
        GameObject hit = Box("AlienHit", null, new Vector3(24.33f, 0, -2.5f), Vector3.one);
        // (24.33, 0, -2.5) is √(4.33² + 2.5²) = √25 = 5 from the centre, on that orbit's circle if
        // it runs in the x-z plane.
        hit.GetComponent<BoxCollider>().isTrigger = true;
        GameObject sparks = Obj("HitSparks", hit.transform);
        sparks.SetActive(false);
        hit.AddComponent<AlienHitParticleActivate>().AllParcticles = new[] { sparks };
        Add<CFX_Demo_RandomDir>("RandomDir", Vector3.zero);
        GameObject explosion = Obj("Explosion");
        explosion.AddComponent<CFX_AutodestructWhenNoChildren>();
        explosion.AddComponent<CFX_ShurikenThreadFix>();
        Add<ParticleSystem>("Sparks", Vector3.zero, explosion.transform).gameObject.AddComponent<CFX_AutoDestructShuriken>();
        // The muzzle flash is handed the Gun's skinned renderer.
        Add<MuzzelFlashReposition>("MuzzleFlash", Vector3.zero).skinMeshRenderer = Rend<SkinnedMeshRenderer>("Gun", new Vector3(3, 2, 0));

        // Visibility and physics savers
        Rend<MeshRenderer>("Receiver", new Vector3(-2, 2, 0)).gameObject.AddComponent<Receiver>();
        Add<Executer>("Executer", Vector3.zero);
        GameObject far = Box("FarBody", null, new Vector3(0, 0, 30), Vector3.one);
        far.AddComponent<Rigidbody>();
        // A body with physics optimisation, 30 units out on z.
        far.AddComponent<PhysicsOptimization>();
        Add<StaticBatchAtRunTime>("StaticRoot", Vector3.zero);

        // Screen fit
        Cam("WideCamera", null, new Vector3(0, 1, -10), "Untagged").gameObject.AddComponent<CameraAspectChanger>().aspect = 1.5f;
        Add<RespositionButtonByScreen>("Button", new Vector3(6, 0, 0));

        // Textures
        TextureLoader loader = Rend<MeshRenderer>("CharacterSkin", Vector3.zero).gameObject.AddComponent<TextureLoader>();
        // Four character skins, Skin0 to Skin3.
        for (int i = 0; i < 4; i++) loader.CharacterTextures[i] = Tex("Skin" + i);
        MonstersTexturesHolder holder = Add<MonstersTexturesHolder>("MonsterTextures", Vector3.zero);
        // All five lists get the same five textures, Monster0 to Monster4.
        foreach (var list in new[] { holder.Monster_1TextureList, holder.Monster_2TextureList, holder.Monster_3TextureList, holder.Monster_4TextureList, holder.Monster_5TextureList })
            for (int i = 0; i < 5; i++) list.Add(Tex("Monster" + i));
        EachMonsterTextureManager monster = Rend<MeshRenderer>("Monster", Vector3.zero).gameObject.AddComponent<EachMonsterTextureManager>();
        monster.MyType = EachMonsterTextureManager.MonsterType.MONSTER_3;
        // The manager's renderer is the one Rend added to the same object.
        monster.myRenderer = monster.renderer;
        Transform character = Add<SkinnedMeshCombiner>("Character", new Vector3(5, 0, 0)).transform;
        Skin("Body", character, Obj("Spine", character).transform);
        // The head's texture is cleared after Skin set it, so the combiner gets one part with a
        // texture and one without.
        Skin("Head", character, Obj("Neck", character, Vector3.up).transform).sharedMaterial.mainTexture = null;

        // Level tools
        Rend<MeshRenderer>("Crate", new Vector3(0, -30, 0)).gameObject.AddComponent<LevelObjectData>().ID = "Crate";
        // Two records split by \n. Each is an ID and then $-separated fields: three comma triples,
        // one integer and four numbers. The ID matches the Crate's LevelObjectData ID above.
        Add<Level2String>("Level", Vector3.zero).LevelData = "Crate$1,0,5$0,90,0$2,2,2$1$0.5,0.5,0,0\nCrate$-3,0,5$0,0,0$1,1,1$-1$0,0,0,0\n";
        Transform colliders = Add<GetColliderList>("Colliders", new Vector3(0, -20, 0)).transform;
        colliders.GetComponent<GetColliderList>().toScan = true;
        Box("Part1", colliders, Vector3.zero, Vector3.one);
        // Part2 sits under Mid, so the scan finds colliders at two depths.
        Box("Part2", Obj("Mid", colliders).transform, Vector3.right * 2, Vector3.one);

        // Trials: a first run writes the encrypted values, later runs read them back.
        Add<Test>("Test", Vector3.zero).Fetch = PlayerPrefs.HasKey("StringKey");
        // The path starts at y 50 between two 40-long walls at x 4 and -4.
        Add<LineRenderer>("ReflectionPath", new Vector3(0, 50, 0)).gameObject.AddComponent<LightLikeReflectionPath>();
        Box("WallA", null, new Vector3(4, 50, 0), new Vector3(1, 2, 40));
        Box("WallB", null, new Vector3(-4, 50, 0), new Vector3(1, 2, 40));
        // Ground at x -20 sits under the CurveTheory character, which starts at y 0.5.
        Box("Ground", null, new Vector3(-20, -1, 0), new Vector3(10, 1, 4));
        CurveTheory curve = Add<CharacterController>("CurveTheory", new Vector3(-20, 0.5f, 0)).gameObject.AddComponent<CurveTheory>();
        // The curve script uses the controller that Add created on the same object.
        curve.characterContrlr = curve.GetComponent<CharacterController>();
        curve.FallBackCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        curve.Dest = Obj("Dest").transform;
        curve.direction = Vector3.right;
        Add<TestThePool>("TestThePool", Vector3.zero);
    }
}
