/*
 * Draws the fixed Text at Position as a label using Style.
 */
using UnityEngine;

public class MenuLabel : MenuControl
{
    public GUIStyle Style;
    public Rect Position;
    public string Text;

    public override void Draw()
    {
        GUI.Label(Position, Text, Style);
    }
}
