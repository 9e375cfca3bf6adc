/*
 * Applies the character texture picked in the menu and unloads the other three to free memory.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour {

	public Texture2D[] CharacterTextures = new Texture2D[4];
    public void SetSelectedTexture()
    {
        // The index must be 0 to 3, the slots of CharacterTextures.
        int selectedTexture = (int)MenuScreenGUI.TextureIndex;
        renderer.sharedMaterial.mainTexture = CharacterTextures[selectedTexture];
        for (int i = 0; i < 4;i++ )
        {
            if (i != selectedTexture)
            {
                Texture2D tempTexture = CharacterTextures[i];
                CharacterTextures[i] = null;
                Resources.UnloadAsset(tempTexture);
            }
        }
    }
}
