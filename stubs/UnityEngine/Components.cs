// Stand-in for Unity's built-in components and assets (UnityEngine): camera, renderers, materials, textures,
// meshes, text, audio, animation and particles. Nothing is drawn or heard; the values are kept for the game and host,
// but a playing clip sets the rotations it has curves for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
        float? aspectValue;
        public float aspect { get { return aspectValue ?? (float)Screen.width / Screen.height; } set { aspectValue = value; } }
        public static Camera main
        {
            get { return Engine.All<Camera>().Where(c => c.enabled && c.tag == "MainCamera").OrderBy(c => c.depth).FirstOrDefault(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            Vector3 dir = (transform.rotation * local).normalized;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Mathf.Abs(local.z) < 1e-6f) local.z = 1e-6f;
            return new Vector3((local.x / (local.z * tan * aspect) + 1f) * 0.5f * Screen.width, (local.y / (local.z * tan) + 1f) * 0.5f * Screen.height, local.z);
        }
        internal bool Sees(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return p.z > nearClipPlane && p.z < farClipPlane && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }
    }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static int sleepTimeout;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;
        public int lightmapIndex = -1;
        public Vector4 lightmapTilingOffset;
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
                return sharedMaterial;
            }
        }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth = 1f;
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; }
    }

    public class TextMesh : Component { public string text = ""; }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        // The inset is in pixels from the point the transform gives in screen fractions.
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public static readonly Texture2D whiteTexture = new Texture2D(4, 4);
        // Lays the textures side by side in rows and returns each one's rectangle in 0..1 atlas coordinates.
        public Rect[] PackTextures(Texture2D[] textures, int padding)
        {
            int columns = Mathf.Max(1, Mathf.CeilToInt(Mathf.Sqrt(textures.Length)));
            int rows = Mathf.Max(1, Mathf.CeilToInt(textures.Length / (float)columns));
            Rect[] rects = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
                rects[i] = new Rect((i % columns) / (float)columns, (i / columns) / (float)rows, 1f / columns, 1f / rows);
            return rects;
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }
    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];
        public int subMeshCount = 1;
        public Bounds bounds;
        public int vertexCount { get { return vertices.Length; } }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => useMatrices ? c.transform.MultiplyPoint3x4(v) : v)).ToArray();
            uv = combine.SelectMany(c => c.mesh.uv).ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            bounds = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) bounds.Encapsulate(v);
        }
    }

    public static class RenderSettings { public static Material skybox; }
    public static class StaticBatchingUtility { public static void Combine(GameObject staticBatchRoot) { } }
    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class AudioClip : Object { public float length; }
    public class AudioListener : Behaviour { public static float volume = 1f; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        float played;
        public bool isPlaying { get; private set; }
        public void Play() { if (clip == null) return; isPlaying = true; played = 0f; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
        internal void Tick(float dt)
        {
            if (!isPlaying) return;
            played += dt * Mathf.Abs(pitch);
            if (played >= clip.length) isPlaying = false;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        // The rotation curves by relative path (localRotation.x, y, z, w: the only curves the scenes set).
        readonly Dictionary<string, AnimationCurve[]> rotations = new Dictionary<string, AnimationCurve[]>();

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (!rotations.ContainsKey(relativePath)) rotations[relativePath] = new AnimationCurve[4];
            rotations[relativePath]["xyzw".IndexOf(propertyName[propertyName.Length - 1])] = curve;
        }

        // Sets the animated transforms below root to the curves' values at that time.
        internal void Sample(Transform root, float time)
        {
            foreach (var bone in rotations)
            {
                AnimationCurve[] c = bone.Value;
                root.Find(bone.Key).localRotation = new Quaternion(c[0].Evaluate(time), c[1].Evaluate(time), c[2].Evaluate(time), c[3].Evaluate(time));
            }
        }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f, time;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip == null ? 0f : clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }
        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState s in states) if (s != state) s.enabled = false;
            if (!state.enabled) state.time = 0f;
            state.enabled = true;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        internal void Tick(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                s.clip?.Sample(transform, s.wrapMode == WrapMode.Loop ? Mathf.Repeat(s.time, s.length) : Mathf.Min(s.time, s.length));
                if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        // Hermite interpolation between the keys, clamped outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float duration = 1f;
        float time;
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) { p.isPlaying = true; p.time = 0f; }
        }
        public bool IsAlive(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>().Any(p => p.isPlaying) : isPlaying;
        }
        internal override void OnEngineEnable() { isPlaying = true; time = 0f; }
        internal void Tick(float dt)
        {
            if (!isPlaying) return;
            time += dt;
            if (time >= duration) isPlaying = false;
        }
    }

    public class NavMeshAgent : Behaviour { }
}
