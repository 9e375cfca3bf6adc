using UnityEngine;
using System.Collections;// some of my thinking breakdowns, for now i'll do this, later i may extend it...

/*
 * 
 * In theory if i want to make the thumb input a percentage of the range of values i'm interested with, 
 * * I cant for the most part...........
 * there for this was born , to read it and convert it into floats and whatever when we call sumthin else.. 
 * 
 * */
public class GUITextureData
{
    GUITexture guiTexture;
    public Rect pixelInsets;
    Vector2 ScreenDimensionHalf;
    float ScreenHeight;


    public GUITextureData(GUITexture guitex)
    {
        guiTexture = guitex;
        pixelInsets = guiTexture.pixelInset;

#region FontShfterStuff
        // Width and height scale with screen width against a 1024 base, times 1.5; a 100 inset on
        // a 2048 wide screen becomes 300.
        pixelInsets.width = pixelInsets.width * Screen.width / 1024f * 1.5f;
        pixelInsets.height = pixelInsets.height * Screen.width / 1024f * 1.5f;
        guiTexture.pixelInset = pixelInsets;
#endregion

        // Reread after assignment so the cached rect matches what the GUITexture holds.
        pixelInsets = guiTexture.pixelInset;
        ScreenDimensionHalf = new Vector2(Screen.width / 2f, Screen.height / 2f);
        ScreenHeight = Screen.height;
    }

    public Rect CorrectedRect()
    {
        return guiTexture.GetScreenRect();
    }

    public Vector2 GetPosition()
    {
        // Pixel insets are offset from screen center, so half the screen is added to get a
        // screen-pixel center.
        return new Vector2(pixelInsets.x + pixelInsets.width / 2f + ScreenDimensionHalf.x, pixelInsets.y + pixelInsets.height / 2f + ScreenDimensionHalf.y);
    }

    public void Hide(bool doHide)
    {
        guiTexture.enabled = !doHide;
    }

    public void SetPosition(Vector2 Position)
    {
        // Inverse of GetPosition: the given center becomes an inset relative to screen center.
        pixelInsets.x = Position.x - (pixelInsets.width / 2f) - ScreenDimensionHalf.x;
        pixelInsets.y = Position.y - (pixelInsets.height / 2f) - ScreenDimensionHalf.y;

        guiTexture.pixelInset = pixelInsets;
    }





}
