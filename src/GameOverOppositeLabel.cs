/*
 * Shows the Opposite value as seconds with one decimal, or "N/A" when the game type is not
 * two-way.
 */
using UnityEngine;

public class GameOverOppositeLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		string text = GameManager.Instance.Opposite.ToString("#0.0") + " s";
		
		if (GameInfo.Instance.GameType != GameType.TwoWay) {
			text = "N/A";
		}
		
		GUI.Label(Position, text, Style);
	}
}
