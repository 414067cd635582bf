/*
 * Shows Overtakes times OvertakesFactor, formatted with no decimal places.
 */
using UnityEngine;

public class GameOverOvertakeScoreLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, (GameManager.Instance.Overtakes * GameManager.Instance.OvertakesFactor).ToString("#0"), Style);
	}
}
