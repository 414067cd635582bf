/*
 * Draws an empty styled box tinted by Color, then restores the previous GUI color so later
 * controls are not tinted.
 */
using UnityEngine;

public class GameOverBox : MenuControl {
	public Color Color;
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		Color guiColor = GUI.color;
		// Multiplying combines Color with whatever tint is already set, rather than replacing it.
		GUI.color *= Color;
		GUI.Box(Position, string.Empty, Style);
		GUI.color = guiColor;
	}
}
