/*
 * Draws an empty label in Style at Position, a backdrop with no text.
 */
using UnityEngine;

public class IngameDurabilityPanel : MenuControl {
	public GUIStyle Style;
	public Rect Position;

	public override void Draw() {
		GUI.Label(Position, string.Empty, Style);
	}
}
