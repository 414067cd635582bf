/*
 * Shows Opposite times OppositeFactor with no decimals, or "N/A" unless the game is two-way.
 */
using UnityEngine;

public class GameOverOppositeScoreLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		string text = (GameManager.Instance.Opposite * GameManager.Instance.OppositeFactor).ToString("#0");
		
		if (GameInfo.Instance.GameType != GameType.TwoWay) {
			text = "N/A";
		}
		
		GUI.Label(Position, text, Style);
	}
}
