/*
 * Shows a virtual stick where touched, keeps the thumb within half the background width of that
 * centre and reports the thumb's direction from it.
 */
using UnityEngine;

public class JoyStickProcess
{
    public GUITextureData MainBG,Thumb;
    float LimitLength;

    bool visible;

    Vector2 IdealCenter;
    public JoyStickProcess(GUITextureData BG, GUITextureData ThumbBG)
    {
        MainBG = BG;
        Thumb = ThumbBG;
        // Set once here, so later changes to the background width do not change the limit.
        LimitLength = MainBG.pixelInsets.width / 2f;
        HideJoyStick();
        
    }
    
    public void ShowAndInitJoyStickAtPositon(Vector2 position)
    {
        MainBG.Hide(false);
        Thumb.Hide(false);

        MainBG.SetPosition(position);
        Thumb.SetPosition(position);


        IdealCenter = position;
        visible = true;
    }

    public void HideJoyStick()
    {
        visible = false;
        MainBG.Hide(true);
        Thumb.Hide(true);
    }

    
    public void ConstrainJoyStickMovement(Vector2 position)
    {
        position = Vector3.ClampMagnitude(position - IdealCenter, LimitLength);
        position += IdealCenter;
        Thumb.SetPosition(position);
    }

    public Vector2 GetJoyStickValue()
    {
        if (!visible) return Vector2.zero;
        // Normalizing drops distance: a thumb 30 right and 40 up gives (0.6, 0.8), and a centred
        // thumb gives zero.
        return (Thumb.GetPosition() - IdealCenter).normalized;
    }
}
