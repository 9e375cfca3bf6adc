using UnityEngine;

/// <summary>
/// Attach this script to a character that has a Renderer component (I.E a 3D model).  
/// Forwards the renderer's visibility changes to the monster AI.
/// </summary>
[AddComponentMenu("PrileTec/Add VisibilityCall")]
public class VisibilityCall : MonoBehaviour
{
    public MonsterAI monsterAI;

    // Use this for initialization
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
    }

    // Called when the model becomes drawn by a camera in the game
    void OnBecameVisible()
    {
        // Must be assigned, since it is not null-checked.
        monsterAI.OnBecameVisibleDelegate();
    }

    // Called when the model is no longer drawn by any camera in the game
    void OnBecameInvisible()
    {
        monsterAI.OnBecameInvisibleDelegate();
    }
}
