/*
 * Draws an empty box tinted by Color multiplied into the current GUI color, then restores that
 * color.
 */
using UnityEngine;

public class MenuBox : MenuControl
{
	public Color Color;
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw ()
	{
		Color old = GUI.color;
		GUI.color *= Color;
		GUI.Box (Position, string.Empty, Style);
		GUI.color = old;
	}
}
