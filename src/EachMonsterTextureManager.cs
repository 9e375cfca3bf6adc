/*
 * Sets the main texture of myRenderer's material from one of five static texture lists on
 * MonstersTexturesHolder, with MyType choosing the list. Both methods branch the same way and
 * differ only in how the index is chosen. A MyType outside the five listed values leaves the
 * texture unchanged.
 */
using UnityEngine;

[AddComponentMenu("PrileTec/Add EachMonsterTextureManager")]
public class EachMonsterTextureManager : MonoBehaviour
{
    public enum MonsterType
    {
        MONSTER_1,
        MONSTER_2,
        MONSTER_3,
        MONSTER_4,
        MONSTER_5
    }
    public MonsterType MyType;
    public Renderer myRenderer;

    // Use this for initialization
    void Start()
    {
	
    }

    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so the index is 0 to 4. Only the
    /// first five entries of each list can be picked, whatever the list's length.
    /// </summary>
    public void ChangeTextureRandomize()
    {
        if (MyType == MonsterType.MONSTER_1)
        {
            // Reading Renderer.material gives this renderer its own material instance, so other
            // objects sharing the original material keep their texture.
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_1TextureList[Random.Range(0, 5)];
        }
        else if (MyType == MonsterType.MONSTER_2)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_2TextureList[Random.Range(0, 5)];
        }
        else if (MyType == MonsterType.MONSTER_3)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_3TextureList[Random.Range(0, 5)];
        }
        else if (MyType == MonsterType.MONSTER_4)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_4TextureList[Random.Range(0, 5)];
        }
        else if (MyType == MonsterType.MONSTER_5)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_5TextureList[Random.Range(0, 5)];
        }
    }

    /// <summary>
    /// The caller must pass an index that is valid for the list of this MyType, because it is not
    /// checked here.
    /// </summary>
    public void ChangeTextureSpecified(int index)
    {
        if (MyType == MonsterType.MONSTER_1)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_1TextureList[index];
        }
        else if (MyType == MonsterType.MONSTER_2)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_2TextureList[index];
        }
        else if (MyType == MonsterType.MONSTER_3)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_3TextureList[index];
        }
        else if (MyType == MonsterType.MONSTER_4)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_4TextureList[index];
        }
        else if (MyType == MonsterType.MONSTER_5)
        {
            myRenderer.material.mainTexture = MonstersTexturesHolder. static_Monster_5TextureList[index];
        }
    }
}
