/*
 * Draws the store's current cash text, such as "$1200", at Position.
 */
using UnityEngine;

public class GameOverCashLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, StoreManager.Instance.CashString, Style);
	}
}
