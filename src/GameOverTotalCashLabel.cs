/*
 * Shows Score times ScoreFactor, rounded to an integer, as a dollar amount such as "$250".
 */
using UnityEngine;

public class GameOverTotalCashLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, "$" + Mathf.RoundToInt(GameManager.Instance.Score * GameManager.Instance.ScoreFactor).ToString("#0"), Style);
	}
}
