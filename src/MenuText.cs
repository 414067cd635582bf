/*
 * Draws a multiline text label, offsetting LabelPosition by X and Y.
 */
using UnityEngine;

public class MenuText : MenuControl
{
    public float X;
    public float Y;
    public float Width;
    public float Height;
    public float Margin;
    public GUIStyle LabelStyle;
    public Rect LabelPosition;

    [Multiline]
    public string text;

    public override void Draw()
    {
        // Multiplying by zero makes top equal Y, so Height and Margin have no effect.
        float top = Y + (Height + Margin) * 0;
        GUI.Label(new Rect(X + LabelPosition.x, top + LabelPosition.y, LabelPosition.width, LabelPosition.height), text, LabelStyle);
    }
}
