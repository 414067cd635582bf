/*
 * Draws the store's cash string, such as "$500", at Position.
 */
using UnityEngine;

public class GarageCashLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	
	public override void Draw() {
		GUI.Label(Position, StoreManager.Instance.CashString, Style);
	}
}
