/*
 * Shows GameManager's current Score rounded to a whole number.
 */
using UnityEngine;

public class IngameScoreLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, GameManager.Instance.Score.ToString("#0"), Style);
	}
}
