/*
 * Shows forward velocity times SpeedFactor padded to three digits, followed by Suffix, e.g. 7.5
 * becomes "008".
 */
using UnityEngine;

public class IngameSpeedLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	public string Suffix;
	
	public override void Draw() {
		GUI.Label(Position, (Car.PlayerInstance.rigidbody.velocity.z * Global.SpeedFactor).ToString("000") + Suffix, Style);
	}
}
