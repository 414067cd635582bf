/*
 * Shows GameManager's Highspeed value with one decimal and an " s" suffix.
 */
using UnityEngine;

public class GameOverHighspeedLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, GameManager.Instance.Highspeed.ToString("#0.0") + " s", Style);
	}
}
