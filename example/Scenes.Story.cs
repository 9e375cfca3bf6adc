using UnityEngine;

public static partial class Scenes
{
    static void StoryLine()
    {
    }
    static void DontDestroy()
    {
        Cam("Main Camera", null, new Vector3(0, 1, -10));
        Obj("DontDestroy").AddComponent<global::DontDestroy>();
    }
    static void Tools()
    {
    }
}
