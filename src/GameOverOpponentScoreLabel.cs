/*
 * Shows InfrontOfOpponent times OpponentFactor with no decimals, or "N/A" unless the game is
 * one-on-one.
 */
using UnityEngine;

public class GameOverOpponentScoreLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		// The "#0" format rounds rather than truncates, e.g. 4.6 shows as "5".
		string text = (GameManager.Instance.InfrontOfOpponent * GameManager.Instance.OpponentFactor).ToString("#0");
		
		if (GameInfo.Instance.GameType != GameType.OneOnOne) {
			text = "N/A";
		}
		
		GUI.Label(Position, text, Style);
	}
}
