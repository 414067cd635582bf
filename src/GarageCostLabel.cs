/*
 * Draws the current car's price, such as "$3000", in the given Color, but only while that car is
 * locked. The previous GUI color is restored afterwards.
 */
using UnityEngine;

public class GarageCostLabel : MenuControl {
	public Color Color;
	public GUIStyle Style;
	public Rect Position;

	public override void Draw() {
		Color guiColor = GUI.color;
		GUI.color = Color;

		if (Garage.Instance.CurrentCar.Locked) {
			GUI.Label(Position, "$" + Garage.Instance.CurrentCar.Cost.ToString("#0"), Style);
		}
		
		GUI.color = guiColor;
	}
}
