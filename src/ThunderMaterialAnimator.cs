/*
 * Shows a fading, scrolling beam: ShowThunderLine sets its endpoints, tiling and hit marker and
 * activates it, then Update fades and scrolls the material until it hides itself.
 */
using UnityEngine;

public class ThunderMaterialAnimator : MonoBehaviour
{
    public Material myMaterial;
    float alpha = 1f;
    public Transform SCIFIBULLETHOLE_transform;
    public Renderer SCIFIBULLETHOLE_renderer;
    public LineRenderer myLineRenderer;
    void Start()
    {
        myMaterial = renderer.sharedMaterial;
    }

    Vector2 Offset = Vector2.zero;
    void Update()
    {
        Color c = myMaterial.color;
        c.a = alpha;
        myMaterial.color = c;
        // Multiplying by the factor keeps the fade at about one real second during a time warp.
        alpha -= Time.deltaTime * PlayerController.relativeTimeFactor;

        Offset.x -= Time.deltaTime * 50f * (PlayerController.relativeTimeFactor);
        myMaterial.mainTextureOffset = Offset;
        // Alpha is reset so that the next shot starts opaque.
        if (alpha <= 0f)
        {
            alpha = 1f;
            gameObject.SetActive(false);
        }
    }

    public void ShowThunderLine(Vector3 p1, Vector3 p2, float distance)
    {
        myLineRenderer.SetPosition(0, p1);
        myLineRenderer.SetPosition(1, p2);
        SCIFIBULLETHOLE_renderer.sharedMaterial = myMaterial;
        SCIFIBULLETHOLE_transform.position = p2;
        // Tiling grows with beam length: a 20-unit beam with a tiling factor of 5 repeats the
        // texture 4 times.
        myMaterial.mainTextureScale = new Vector2(distance / UniversalLinker.Instance.currentWeaponProperty.TextureTilingFactor, 1f);
        alpha = 1f;
        gameObject.SetActive(true);

        if (UniversalLinker.Instance.currentWeaponType == DamageManager.DamageType.BLACKRADIATION)
        {
            UniversalLinker.Instance.BlackRadiationObject.transform.position = p2;
            UniversalLinker.Instance.BlackRadiationObject.SetActive(true);
        }
    }
}
