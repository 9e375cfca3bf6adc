// The scenes, in build order, as plain code: just the objects, names, tags, layers and inspector values the
// scripts look up or bind. Art is a blank placeholder; clips are names with a length.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MainMenuScreen", MainMenuScreen);
        Engine.RegisterScene("LoadingScreen", LoadingScreen);
        Engine.RegisterScene("MainGameScene", MainGameScene);
        Engine.RegisterScene("StoryLine", StoryLine);
        Engine.RegisterScene("DontDestroy", DontDestroy);
        Engine.RegisterScene("Tools", Tools);
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    // A button or a solid: a box collider whose size is the object's scale.
    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size)
    {
        GameObject go = Obj(name, parent, position);
        go.transform.localScale = size;
        go.AddComponent<BoxCollider>();
        return go;
    }

    static TextMesh Text(string name, Transform parent, string text = "")
    {
        TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    static Animation Clips(GameObject go, float length, params string[] names)
    {
        Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = length }, n);
        return a;
    }

    static AudioClip Sound(string name, float length = 0.5f) { return new AudioClip { name = name, length = length }; }
    static Material Mat(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }
    static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }

    static Camera Cam(string name, Transform parent, Vector3 position, string tag = "MainCamera")
    {
        GameObject go = Obj(name, parent, position);
        go.tag = tag;
        return go.AddComponent<Camera>();
    }

    // Kept outside the scene: not found, not updated, only copied by Instantiate.
    static GameObject Prefab(GameObject go) { Engine.MakePrefab(go); return go; }
}
