/*
 * Shows Highspeed times HighspeedFactor rounded to an integer, e.g. 12.3 * 10 gives "123".
 */
using UnityEngine;

public class GameOverHighspeedScoreLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, Mathf.RoundToInt(GameManager.Instance.Highspeed * GameManager.Instance.HighspeedFactor).ToString("#0"), Style);
	}
}
