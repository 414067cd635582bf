using UnityEngine;

public class IngameSpeedLabel : MenuControl {
	public GUIStyle Style;
	public Rect Position;
	public string Suffix;
	
	public override void Draw() {
		GUI.Label(Position, (Car.PlayerInstance.rigidbody.velocity.z * 3.2f).ToString("000") + Suffix, Style);
	}
}
