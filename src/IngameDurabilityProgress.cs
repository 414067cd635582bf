/*
 * Draws a bar right-aligned in Position whose width is the player's durability fraction, e.g. 30
 * of 100 over 200 pixels gives 60.
 */
using UnityEngine;

public class IngameDurabilityProgress : MenuControl {
	public GUIStyle ProgressStyle;
	public Rect Position;

	public override void Draw() {
		// Clamped at 0, so durability below zero never produces a negative width.
		float amount = Mathf.Max(Car.PlayerInstance.Durability/Car.PlayerInstance.MaxDurability * Position.width, 0);
		GUI.Box(new Rect(Position.x + (Position.width - amount), Position.y, amount, Position.height), string.Empty, ProgressStyle);
	}
}
