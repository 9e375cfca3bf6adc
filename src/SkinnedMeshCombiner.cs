using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Merges all child skinned meshes into one renderer with a single packed texture atlas to cut draw
/// calls.
/// </summary>
public class SkinnedMeshCombiner : MonoBehaviour {
    void Start()
    {
        // Fetch all skinned mesh renderer
        SkinnedMeshRenderer[] smrs = GetComponentsInChildren<SkinnedMeshRenderer>();

        // Collect all bones and texture
        List<Transform> bones = new List<Transform>();
        List<BoneWeight> weights = new List<BoneWeight>();
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Texture2D> textures = new List<Texture2D>();

        // One slot per submesh, but it is filled per renderer with each renderer's vertex count.
        int subMeshCount = 0;
        foreach (SkinnedMeshRenderer smr in smrs)
            subMeshCount += smr.sharedMesh.subMeshCount;
        int[] UVStartIndices = new int[subMeshCount];
        int boneOffset = 0;
        for (int i = 0; i < smrs.Length; i++)
        {
            SkinnedMeshRenderer smr = smrs[i];
            // Collect boneweights
            BoneWeight[] meshBoneWeight = smr.sharedMesh.boneWeights;
            foreach (BoneWeight bw in meshBoneWeight)
            {
                BoneWeight updatedBoneWeight = bw;
                // The weights index must be translated too, as all bones will end up in the same array after combination
                updatedBoneWeight.boneIndex0 += boneOffset;
                updatedBoneWeight.boneIndex1 += boneOffset;
                updatedBoneWeight.boneIndex2 += boneOffset;
                updatedBoneWeight.boneIndex3 += boneOffset;
                weights.Add(updatedBoneWeight);
            }
            // Must come after the weights loop, so the current mesh's own indices are not offset
            // by its own bones.
            boneOffset += smr.bones.Length;
            // Collect bones
            foreach (Transform t in smr.bones)
            {
                bones.Add(t);
            }
            // Collect texture
            if (smr.material.mainTexture != null)
            {
                textures.Add(smr.renderer.material.mainTexture as Texture2D);
            }
            else
            {
                textures.Add(Texture2D.whiteTexture);
            }
            // Collect the mesh and its world transform for combination
            CombineInstance ci = new CombineInstance();
            ci.mesh = smr.sharedMesh;
            // Vertex counts mark where each renderer's vertices end in the combined mesh, used
            // below to pick its atlas rectangle.
            UVStartIndices[i] = ci.mesh.vertexCount;
            ci.transform = smr.transform.localToWorldMatrix;
            combineInstances.Add(ci);
            // Destroy obsolete renderer
            Object.Destroy(smr.gameObject);
        }
        List<Matrix4x4> bindposes = new List<Matrix4x4>();
        for (int i = 0; i < bones.Count; i++)
        {
            // The combined vertices are in world space.
            bindposes.Add(bones[i].worldToLocalMatrix);
        }
        // Build a model renderer
        SkinnedMeshRenderer mainSmr = gameObject.AddComponent<SkinnedMeshRenderer>();
        mainSmr.sharedMesh = new Mesh();
        // Merged into one submesh, so a single material serves the whole model.
        mainSmr.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, true);

        // Create a new texture atlas for the different materials
        Texture2D texture = new Texture2D(128, 128);//combine  all the diff textures
        
            // One texture per renderer, in renderer order.
            Rect[] UVChangers = texture.PackTextures(textures.ToArray(), 0);

        // Reassign the textureIndex on the mesh UV's on the combined mesh
        Vector2[] uvs = mainSmr.sharedMesh.uv;
        Vector2[] updatedUvs = new Vector2[uvs.Length];
        int UVCurrentIndex = 0;
        int offset = 0;
        for (int i = 0; i < updatedUvs.Length; i++)
        {
            // Maps each UV into the atlas rectangle of its source mesh: u 0.5 in rect x 0.25 to
            // 0.5 gives 0.375.
            updatedUvs[i].x = Mathf.Lerp(UVChangers[UVCurrentIndex].xMin, UVChangers[UVCurrentIndex].xMax, uvs[i].x);
            updatedUvs[i].y = Mathf.Lerp(UVChangers[UVCurrentIndex].yMin, UVChangers[UVCurrentIndex].yMax, uvs[i].y);

            if (i + 1 >= UVStartIndices[UVCurrentIndex] + offset)
            {
                offset += UVStartIndices[UVCurrentIndex];
                UVCurrentIndex++;
            }
        }
        Material mat = new Material(Shader.Find("Diffuse"));
        mat.mainTexture = texture;
        mainSmr.sharedMesh.uv = updatedUvs;
        mainSmr.sharedMaterial = mat;

        // Assign bones and bind poses
        mainSmr.bones = bones.ToArray();
        mainSmr.sharedMesh.boneWeights = weights.ToArray();
        mainSmr.sharedMesh.bindposes = bindposes.ToArray();
        mainSmr.sharedMesh.RecalculateBounds();
    }
}
